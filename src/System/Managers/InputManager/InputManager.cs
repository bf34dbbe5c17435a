/*
 * Marks itself as a manager and, on enable, takes the KeyInput component from its own object,
 * adding it if absent. Reading PointerInput always throws, steering pointer handling away from
 * this class.
 */
using System;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Extensions;
using UnityEngine;

namespace Assets.Scripts.System.Managers.InputManager
{
    public sealed class InputManager : ManagedBase
    {
        public PointerInput PointerInput
        {
            get { throw new Exception("Use the TK2DUI manager for pointer related stuff."); }
        }

        public KeyInput KeyInput { get; private set; }

        protected override void OnMBBEnable()
        {
            base.OnMBBEnable();

            IsManager = true;

            // Logs an error with this object as context if no KeyInput could be obtained.
            KeyInput = transform.GetOrAddComponent<KeyInput>();

            if (KeyInput.IsNull())
            {
                Debug.LogError("ERROR", gameObject);
            }
        }
    }
}
