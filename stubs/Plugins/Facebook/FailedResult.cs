// Stand-in for the Facebook SDK's results: every login and Graph call fails as not signed in.
using System.Collections.Generic;

namespace Facebook.Unity
{
    internal class FailedResult : ILoginResult, IGraphResult
    {
        public string Error
        {
            get { return "Not signed in to Facebook."; }
        }

        public bool Cancelled
        {
            get { return false; }
        }

        public IDictionary<string, object> ResultDictionary
        {
            get { return new Dictionary<string, object>(); }
        }
    }
}
