/*
 * Binds the tk2dCameraAnchor on this object to the main or GUI camera chosen in the inspector, and
 * can give the object a trigger capsule collider. Both happen in MBBStart, with the cameras taken
 * from SceneObjectsConcentrator. The capsule's shape comes from shared constants, so every anchor
 * with the flag set gets the same collider.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Concentrators;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Events;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using UnityEngine;
using Camera = Assets.Scripts.System.Constants.Enums.Camera;

namespace Assets.Scripts.System
{
    [RequireComponent(typeof(tk2dCameraAnchor))]
    public sealed class CameraAnchor : MonoBehaviourBase
    {
        [UsedImplicitly]
        [SerializeField]
        private bool capsuleCollider;

        [UsedImplicitly]
        [SerializeField]
        private Camera cameraToAnchor;

        private tk2dCameraAnchor cameraAnchor;

        private CameraAnchorOnStart cameraAnchorOnStart;

        protected override void MBBStart()
        {
            base.MBBStart();
            HandleAnchoring();
            HandleCapsuleCollider();
        }

        private void HandleCapsuleCollider()
        {
            if (!capsuleCollider)
            {
                return;
            }

            // An existing capsule collider is reused, so its settings are overwritten rather than
            // a second collider being added.
            var capsuleCol = GetComponent<CapsuleCollider>().IsNull() ? gameObject.AddComponent<CapsuleCollider>() : GetComponent<CapsuleCollider>();
            SetupCapsuleCollider(capsuleCol);
        }

        private void HandleAnchoring()
        {
            cameraAnchor = transform.GetComponent<tk2dCameraAnchor>();

            switch (cameraToAnchor)
            {
                case Camera.MainCamera:
                    cameraAnchor.AnchorCamera = SceneObjectsConcentrator.MainCamera.camera;
                    break;
                case Camera.GUICamera:
                    cameraAnchor.AnchorCamera = SceneObjectsConcentrator.GUICamera.camera;
                    break;
                // Any other enum value logs an error when the level allows it and falls back to
                // the main camera.
                default:
                    if (DebugSwitches.LevelAllows(DebugLevel.Error))
                    {
                        Debug.LogError(string.Format("Something went wrong in {0}. We will set the anchor to the MainCamera. This will cause unpredictable behaviour.", name));
                    }
                    cameraAnchor.AnchorCamera = SceneObjectsConcentrator.MainCamera.camera;
                    break;
            }
        }

        private void SetupCapsuleCollider(CapsuleCollider capsuleCol)
        {
            capsuleCol.isTrigger = true;
            capsuleCol.center = Vectors.CameraAnchorsCapsuleCollidersCenter;
            capsuleCol.radius = SizesAndOffsets.CameraAnchorsCapsuleCollidersRadius;
            capsuleCol.height = SizesAndOffsets.CameraAnchorsCapsuleCollidersHeight;
            capsuleCol.direction = SizesAndOffsets.CameraAnchorsCapsuleCollidersDirection;
        }
    }
}
