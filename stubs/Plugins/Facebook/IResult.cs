// Stand-in for the Facebook SDK's IResult.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }

        IDictionary<string, object> ResultDictionary { get; }
    }
}
