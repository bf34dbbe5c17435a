/*
 * Size constants plus play-area bounds that run from 0 up to the main camera's native resolution.
 */
using Assets.Scripts.System.Concentrators;
using UnityEngine;

namespace Assets.Scripts.System.Constants
{
	public static class SizesAndOffsets
	{
		public const float BorderThickness = 0;
		public const float CameraAnchorsCapsuleCollidersRadius = 66;
		public const float CameraAnchorsCapsuleCollidersHeight = 750;
		public const int CameraAnchorsCapsuleCollidersDirection = 2;

		public const float MouseInputRaycastRadius = 0.025f;

		public const int PixelsPerMeter = 1;

		public static Vector2 MainCameraResolution
		{
			// Each read goes through SceneObjectsConcentrator, so the first read triggers its
			// scene lookup and later reads use the cached camera root.
			get { return SceneObjectsConcentrator.CamerasParent.MainCamera.NativeResolution; }
		}

		public static float MinCoordinateX
		{
			get { return 0; }
		}

		public static float MinCoordinateY
		{
			get { return 0; }
		}

		public static float MaxCoordinateX
		{
			// For a 1024x768 native resolution the bounds are x 0 to 1024 and y 0 to 768.
			get { return MainCameraResolution.x; }
		}

		public static float MaxCoordinateY
		{
			get { return MainCameraResolution.y ; }
		}
	}
}
