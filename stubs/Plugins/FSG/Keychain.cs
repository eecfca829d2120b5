// Stand-in for the FSG iOS keychain plug-in: stores nothing.
namespace FSG.iOSKeychain
{
    public static class Keychain
    {
        public static string GetValue(string key)
        {
            return "";
        }

        public static void SetValue(string key, string value)
        {
        }
    }
}
