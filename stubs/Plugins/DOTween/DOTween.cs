// Stand-in for DOTween (DG.Tweening): the files import its namespace and call none of its members.
namespace DG.Tweening
{
    internal static class DOTween
    {
    }
}
