/*
 * Marks the player's lower-left anchor and counts how many are created. The static counter rises
 * on each Awake and is never lowered, so an error is logged for every instance after the first
 * when the debug level allows errors.
 */
using Assets.Scripts.Player.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player.Anchors
{
    using Anchors = Assets.Scripts.System.Constants.Enums.Anchors;
    [UsedImplicitly]
    public sealed class PlayerLowerLeftAnchor : PlayerAnchorBase
    {
        private static int playerLowerLeftAnchorCount;

        private Anchors anchor;

        #region PROPERTIES

        private Anchors Anchor { get { return anchor; } }

        #endregion

        protected override void MBBAwake()
        {
            base.MBBAwake();
            anchor = Anchors.LowerLeft;
            playerLowerLeftAnchorCount++;

            if (playerLowerLeftAnchorCount > 1 && DebugSwitches.LevelAllows(DebugLevel.Error))
            {
                Debug.LogError("TOO MANY " + this.GetType() + "! FOUND " + playerLowerLeftAnchorCount);
            }
        }
    }
}
