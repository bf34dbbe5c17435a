/*
 * Abstract MonoBehaviourBase subclass with an empty protected constructor; it adds no behavior.
 */
using Assets.Scripts.System.Bases;

namespace Assets.Scripts.System.EventHandlers.Bases
{
	public abstract class EventHandlerBase : MonoBehaviourBase
	{
		protected EventHandlerBase()
		{

		}
	}
}
