// Stand-in for Google Play Games' local user: nobody is ever signed in.
namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public string id
        {
            get { return ""; }
        }

        public string userName
        {
            get { return ""; }
        }
    }
}
