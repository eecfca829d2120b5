// Stand-in for Google Play Games' platform: nobody is ever signed in, so no server auth code is given.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public void GetServerAuthCode(Action<CommonStatusCodes, string> callback)
        {
            callback(CommonStatusCodes.SignInRequired, null);
        }
    }
}
