// Stand-in for Google Play Games' CommonStatusCodes.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        SignInRequired = 4
    }
}
