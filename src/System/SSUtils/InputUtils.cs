using Assets.Scripts.System.Constants;
using Enums = Assets.Scripts.System.Constants.Enums;
using UnityEngine;

namespace Assets.Scripts.System.SSUtils
{
    /// <summary>
    /// Reads game input through names from InputConstants, so a key counts as a mouse button or as
    /// an axis depending on its mapped name.
    /// </summary>
    public static class InputUtils
    {
        private static readonly float DefaultDeadZone = Defaults.DefaultDeadZone;

        /// <summary> check if is this key down, so when the input is the right one for this key
        /// i.e. is this the right mouse button and has it being pressed
        /// returns false otherwise</summary>
        /// <param name="key">KeyCode to check</param>
        /// <returns>true if this key is down</returns>
        public static bool IsThisKeyDown(Enums.KeyCode key)
        {
            // The mapped names "0", "1" and "2" are treated as mouse buttons. Every other name is
            // read as an axis and counts as down only when its magnitude is past the dead zone.
            if ("012".Contains(GetKeyName(key)))
            {
                return GetMouseButton(key);
            }
            return Mathf.Abs(GetAxisRaw(key)) > DefaultDeadZone;
        }
        /// <summary> check if is this key up, so when the input is the right one for this key
        /// i.e. is this the right mouse button and has it being released
        /// returns false otherwise</summary>
        /// <param name="key">KeyCode to check</param>
        /// <returns>true if this key is up</returns>
        public static bool IsThisKeyUp(Enums.KeyCode key)
        {
            return !IsThisKeyDown(key);
        }
        public static bool IsThisKeyInThisState(Enums.KeyCode key, Enums.KeyEvent state)
        {
            bool c = state == Enums.KeyEvent.Down;
            if ("012".Contains(GetKeyName(key)))
            {
                // The XOR is negated, so the result is true when the requested state and the
                // pressed state agree. Example: state Up and button not held gives !(false ^
                // false), which is true.
                return !(c ^ GetMouseButton(key));
            }
            return !(c ^ (Mathf.Abs(GetAxisRaw(key)) > DefaultDeadZone));
        }
        public static float GetAxisRaw(Enums.KeyCode key)
        {
            return Input.GetAxisRaw(GetKeyName(key));
        }
        public static bool GetMouseButton(Enums.KeyCode key)
        {
            int i;
            // A name that does not parse as an integer returns false without querying Input.
            return int.TryParse(GetKeyName(key), out i) && Input.GetMouseButton(i);
        }

        public static bool GetMouseButtonDown(Enums.KeyCode key)
        {
            int i;
            return int.TryParse(GetKeyName(key), out i) && Input.GetMouseButtonDown(i);
        }

        public static bool GetMouseButtonUp(Enums.KeyCode key)
        {
            int i;
            return int.TryParse(GetKeyName(key), out i) && Input.GetMouseButtonUp(i);
        }

        /// <summary> converts the KeyCode into the name used by the input manager</summary>
        /// <param name="key">KeyCode to convert</param>
        /// <returns>the corresponding input name</returns>
        private static string GetKeyName(Enums.KeyCode key)
        {
            // Indexes the table by the enum's integer value, so the enum order must match the
            // table order.
            return InputConstants.KeyCodeToKeyName[(int) key];
        }
    }
}
