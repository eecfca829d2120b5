// Stand-in for the Facebook SDK's FB entry point: never initialised, nobody is ever signed in.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized
        {
            get { return false; }
        }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        /// <summary>
        /// No dialog opens; the callback runs at once, while the SDK answers only after the login
        /// ends.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null)
            {
                callback(new FailedResult());
            }
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            if (callback != null)
            {
                callback(new FailedResult());
            }
        }
    }
}
