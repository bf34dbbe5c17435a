using UnityEngine;

namespace Assets.Scripts.System.Events.Bases
{
	/// <summary>
	/// To be used when any part of a transform reference changes
	/// </summary>
	public abstract class TransformChangesEventBase : GameEventBase
	{
		protected TransformChangesEventBase(Transform transform)
		{
			// Read and write access is limited to subclasses.
			ChangedTransform = transform;
		}

		protected Transform ChangedTransform { get; set; }
	}
}
