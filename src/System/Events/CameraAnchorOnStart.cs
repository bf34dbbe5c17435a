using Assets.Scripts.System.Events.Bases;
using UnityEngine;

namespace Assets.Scripts.System.Events
{
	/// <summary>
	/// Used to notify that an Anchor is on.
	/// </summary>
	internal class CameraAnchorOnStart : GameObjectOnStartBase
	{
		/// <summary>
		/// Carries the anchor GameObject whose Start has run.
		/// </summary>
		public CameraAnchorOnStart(GameObject gameObject) : base(gameObject)
		{
		}
	}
}
