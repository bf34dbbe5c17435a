/*
 * MonoBehaviourBase subclass that adds no members of its own.
 */
namespace Assets.Scripts.Screens.Highscores
{
    public sealed class Highscores : Assets.Scripts.System.Bases.MonoBehaviourBase
    {
    }
}
