/*
 * Writes a fixed version string into the DynamicText that must sit on the same GameObject, as soon
 * as the component wakes, so that text shows the build number.
 */
#region

using System;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

namespace Assets.Scripts.Screens
{
    [RequireComponent(typeof(DynamicText))]
    public sealed class BuildVersion : MonoBehaviourBase
    {
        private DynamicText versionText;
        
        private void Awake()
        {
            versionText = GetComponent<DynamicText>();

            //This version number should be updated just before making a build
            versionText.text = "0.0.1.18";
        }
    }
}
