// Stand-in for DOTween: the scripts only initialise it; no tween of theirs runs through it.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static bool initialized;
        public static void Init() { initialized = true; }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
}
