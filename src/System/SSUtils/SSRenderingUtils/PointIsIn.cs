/*
 * Tests whether a world point shows inside a camera's view. It converts the point to viewport
 * coordinates and requires x and y to lie strictly between 0 and 1, with z above 0.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSRenderingUtils
{
    [UsedImplicitly]
    public class PointIsIn
    {
        /// <summary>
        /// Dividing by 1 leaves the viewport point unchanged.
        /// </summary>
        private const int Ppm = 1;
        public static bool CameraRenderingArea(Vector3 point, Camera theCamera)
        {
            Vector3 cameraViewPort = theCamera.WorldToViewportPoint(point)/Ppm;
            return InsideRenderingArea(cameraViewPort);
        }        
        /// <summary>
        /// A Vector2 point converts to a Vector3 with z set to 0 before projection.
        /// </summary>
        public static bool CameraRenderingArea(Vector2 point, Camera theCamera)
        {
            Vector3 cameraViewPort = theCamera.WorldToViewportPoint(point) / Ppm;
            return InsideRenderingArea(cameraViewPort);
        }

        /// <summary>
        /// Without a camera argument, Camera.main is used. An exception is thrown when the scene
        /// has none, so these overloads need a camera tagged MainCamera.
        /// </summary>
        public static bool CameraRenderingArea(Vector3 point)
        {
            if (Camera.main == null)
            {
                throw new Exception("to call this method without a camera there must be a camera tagged MainCamera in the scene");
            }
            Vector3 cameraViewPort = Camera.main.WorldToViewportPoint(point)/Ppm;
            return InsideRenderingArea(cameraViewPort);
        }

        public static bool CameraRenderingArea(Vector2 point)
        {
            if (Camera.main == null)
            {
                throw new Exception("to call this method without a camera there must be a camera tagged MainCamera in the scene");
            }
            Vector3 cameraViewPort = Camera.main.WorldToViewportPoint(point) / Ppm;
            return InsideRenderingArea(cameraViewPort);
        }

        private static bool InsideRenderingArea(Vector3 cameraViewPort)
        {
            // The bounds are strict, so a point exactly on an edge counts as outside. A point
            // behind the camera has a negative viewport z.
            return (cameraViewPort.x > 0) && (cameraViewPort.x < 1) && (cameraViewPort.y > 0) && (cameraViewPort.y < 1)
                   && (cameraViewPort.z > 0);
        }
    }
}
