// Stand-in for the Facebook SDK's ILoginResult.
namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
    }
}
