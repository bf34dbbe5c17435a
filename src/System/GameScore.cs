/*
 * Component with no members of its own beyond MonoBehaviourBase.
 */
using Assets.Scripts.System.Bases;

namespace Assets.Scripts.System
{
  public sealed class GameScore : MonoBehaviourBase
  {
  }
}
