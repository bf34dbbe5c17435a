using Assets.Scripts.Player.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Constants.Enums;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player.Anchors
{
    using Anchors = Assets.Scripts.System.Constants.Enums.Anchors;
    /// <summary>
    /// Marks the player's lower-right anchor. Only one should exist, and each extra one logs an
    /// error.
    /// </summary>
    [UsedImplicitly]
    public sealed class PlayerLowerRightAnchor : PlayerAnchorBase
    {
        private static int playerLowerRightAnchorCount;

        private Anchors anchor;

        #region PROPERTIES

        private Anchors Anchor { get { return anchor; } }

        #endregion

        protected override void MBBAwake()
        {
            base.MBBAwake();

            anchor = Anchors.LowerRight;
            // This counter is separate from the lower-left anchor's counter. It is static and
            // never decreases, so recreated anchors count as extras.
            playerLowerRightAnchorCount++;

            if (playerLowerRightAnchorCount > 1 && DebugSwitches.LevelAllows(DebugLevel.Error))
            {
                Debug.LogError("TOO MANY " + this.GetType() + "! FOUND " + playerLowerRightAnchorCount);
            }
        }
    }
}
