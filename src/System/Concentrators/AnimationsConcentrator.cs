/*
 * Empty singleton type; all of its behaviour comes from Singleton and the managed start-up stages.
 */
using Assets.Scripts.System.ThirdParty;

namespace Assets.Scripts.System.Concentrators
{
    public class AnimationsConcentrator : Singleton<AnimationsConcentrator>
    {
    }
}
