/*
 * Shows the names and positions of tracked objects in a fixed set of text slots. Awake checks that
 * the three text-area arrays have equal lengths and takes the length of the name array as the slot
 * count. Each TrackMe call fills the highest free slot, and once none remain the call logs a
 * warning instead.
 */
using Assets.Scripts.Player.Components.PlayerMovement;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.Managers;
using JetBrains.Annotations;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.System {
	public class DebugWindow : MonoBehaviourBase {

		private int availablePositions;

		#region inspector properties
		[SerializeField, UsedImplicitly] private tk2dTextMesh[] nameTextAreas;
		[SerializeField, UsedImplicitly] private tk2dTextMesh[] previousValueTextAreas;
		[SerializeField, UsedImplicitly] private tk2dTextMesh[] currentValueTextAreas;
		#endregion

		protected override void MBBAwake() {
			base.MBBAwake();

			if (!MiscUtils.AllEqual<int>(
                nameTextAreas.Length,
				previousValueTextAreas.Length,
				currentValueTextAreas.Length)) {
					Debug.LogError("The text areas on the DebugWindow have different amount of elements. They should always have the same amount of elements.");
			}

			availablePositions = nameTextAreas.Length;
		}

		public void TrackMe(PlayerMovement playerMovement, string trackedObjName) {
			if (availablePositions <= 0) {
				Debug.LogWarning("No more available debug window positions");
				return;
			}
			// The counter is decremented first so slots fill from the last index down; with 3
			// slots the first call writes index 2, then 1, then 0.
			availablePositions--;
			nameTextAreas[availablePositions].text = trackedObjName;
			currentValueTextAreas[availablePositions].text = playerMovement.transform.position.ToString();
		}


        public bool IsThereAnAvailableSlot() {
            return availablePositions > 0;
        }
	}
}
