// Stand-in for the Facebook SDK's IGraphResult.
namespace Facebook.Unity
{
    public interface IGraphResult : IResult
    {
    }
}
