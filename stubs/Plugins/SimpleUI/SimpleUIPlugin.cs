// Stand-in for the SimpleUI plug-in: the files import its namespace and use none of its types.
namespace SimpleUI
{
    internal static class SimpleUIPlugin
    {
    }
}
