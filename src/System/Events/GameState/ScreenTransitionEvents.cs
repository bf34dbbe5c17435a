/*
 * Events with no payload that mark the start and the end of a screen transition.
 */
using Assets.Scripts.System.Events.Bases;

namespace Assets.Scripts.System.Events.GameState
{
    public class OnScreenTransitionBegin : GameEventBase
    {
    }

    public class OnScreenTransitionEnd : GameEventBase
    {
    }
}
