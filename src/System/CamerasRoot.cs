/*
 * Finds the main and GUI tk2d cameras by tag when it wakes and keeps this object across scene
 * loads. If several cameras share a tag, the last one found is kept. The application quits when
 * either camera is missing.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System
{
    [UsedImplicitly]
    public sealed class CamerasRoot : MonoBehaviourBase
    {
        public tk2dCamera MainCamera { get; private set; }

        public tk2dCamera GUICamera { get; private set; }

        protected override void MBBAwake()
        {
            base.MBBAwake();
            DontDestroyOnLoad(this);
            SetupCameras();
        }

        private void SetupCameras()
        {
            // FindObjectsOfType returns only active objects, so an inactive tagged camera counts
            // as missing.
            var allTk2dCameras = FindObjectsOfType<tk2dCamera>();

            foreach (tk2dCamera camera in allTk2dCameras)
            {
                if (camera.CompareTag("MainCamera"))
                {
                    MainCamera = camera;
                }
                else if (camera.CompareTag("GUICamera"))
                {
                    GUICamera = camera;
                }
            }

            if (GUICamera.IsNull() || MainCamera.IsNull())
            {
                Debug.LogError("This game requires a pair of cameras tagged MainCamera and GUICamera to work. Quitting.");
                Application.Quit();
            }
        }
    }
}
