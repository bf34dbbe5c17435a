/*
 * Gives its object a PlayerColor taken from the object's name. The text after the first six
 * characters, the length of Player, is parsed as an enum member on the first read of Playercolor
 * and then cached. Awake only logs an error for a misnamed object and does not stop it.
 */
namespace Assets.Scripts
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using Assets.Scripts.System.Constants.Enums;
    using UnityEngine;

    public sealed class PlayerColorMarker : MonoBehaviour
    {
        private bool initialized;

        private Assets.Scripts.System.Constants.Enums.PlayerColor playercolor;

        public Assets.Scripts.System.Constants.Enums.PlayerColor Playercolor
        {
            get
            {
                if (this.initialized)
                {
                    return this.playercolor;
                }

                // The flag is set before parsing, so if Enum.Parse throws, later reads return the
                // enum's default value instead of throwing again.
                this.initialized = true;

                // Enum.Parse here is case-sensitive, matching the Enum.IsDefined check in Awake.
                string playerName = name.Remove(0, 6);

                this.playercolor =
                        (Assets.Scripts.System.Constants.Enums.PlayerColor) Enum.Parse(
                                typeof(Assets.Scripts.System.Constants.Enums.PlayerColor),
                                playerName);

                return this.playercolor;
            }
        }

        [SuppressMessage("ReSharper", "SuggestVarOrType_Elsewhere")]
        [SuppressMessage("ReSharper", "SuggestVarOrType_BuiltInTypes")]
        [SuppressMessage("ReSharper", "SuggestVarOrType_SimpleTypes")]
        private void Awake()
        {
            // The name must be "Player" and one PlayerColor member, as Playercolor reads it.
            bool isCorrectlyNamed =
                    name.StartsWith("Player")
                    && Enum.IsDefined(typeof(PlayerColor), name.Substring(6));

            if (!isCorrectlyNamed)
            {
                Debug.LogError("TROUBLE! THIS OBJECT IS NOT NAMED CORRECTLY", gameObject);
            }
        }
    }
}
