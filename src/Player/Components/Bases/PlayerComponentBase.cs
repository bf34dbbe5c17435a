/*
 * A base for components that must sit on the object tagged Player. The Player property fetches the
 * Player component on first access and caches it, refetching while the cache reports null. Start
 * logs an error naming the object when the tag is missing, and event listeners are removed when
 * the component is disabled.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Extensions;
using UnityEngine;

namespace Assets.Scripts.Player.Components.Bases
{
	public abstract class PlayerComponentBase : MonoBehaviourBase
	{
		private Player player;

		public Player Player
		{
			get
			{
				if (player.IsNull())
				{
					player = GetComponent<Player>();
				}

				return player;
			}
		}

		protected override void MBBStart()
		{
			base.MBBStart();

			if (CompareTag("Player"))
			{
				return;
			}

			Debug.LogError(string.Format("The object {0} is not tagged player. PlayerComponents can only be in attached to the Player GameObject. This component will now be destroyed.", name), gameObject);
		}

		protected override bool RemoveEventListenersWhenDisabling
		{
			get { return true; }
		}
	}
}
