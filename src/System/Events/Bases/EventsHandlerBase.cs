/*
 * Empty abstract MonoBehaviourBase subclass; it declares no members of its own.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Managers;

namespace Assets.Scripts.System.Events.Bases
{
	public abstract class EventsHandlerBase : MonoBehaviourBase
	{
	}
}
