// Stand-in for DOTween: the scripts only initialise it; no tween of theirs runs through it.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static void Init() { }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // The scripts' using line needs only the namespace, which another assembly sees only when a
    // type holds it: this internal marker does.
    static class NamespaceMarker { }
}
