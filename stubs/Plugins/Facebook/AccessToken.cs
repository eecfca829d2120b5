// Stand-in for the Facebook SDK's AccessToken: nobody is ever signed in, so there is no current token.
namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken
        {
            get { return null; }
        }

        public string UserId { get; private set; }

        public string TokenString { get; private set; }
    }
}
