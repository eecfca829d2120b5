// Stand-in for the Facebook SDK's result callback delegate.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
