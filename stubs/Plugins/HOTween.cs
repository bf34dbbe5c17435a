// Stand-in for HOTween (Holoville.HOTween): the game only calls HOTween.Init once at start-up and
// tweens nothing with it (its tweens go through GoKit), so Init has nothing to set up.

namespace Holoville.HOTween
{
    public static class HOTween
    {
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
        {
        }
    }
}
