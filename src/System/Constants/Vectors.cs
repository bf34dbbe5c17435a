/*
 * Shared vectors; OutOfTheWayPosition has negative x and y, below the 0 minimum of the play-area
 * bounds.
 */
using UnityEngine;

namespace Assets.Scripts.System.Constants
{
	public static class Vectors
	{
		public static readonly Vector3 OutOfTheWayPosition = new Vector3(-100, -100, 0f);
		public static readonly Vector3 CameraAnchorsCapsuleCollidersCenter = new Vector3(0, 0, -2.5f);
	}
}
