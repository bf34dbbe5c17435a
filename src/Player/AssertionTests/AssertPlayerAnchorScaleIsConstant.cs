/*
 * A sealed subclass of PlayerAnchorBase with no members of its own, so it carries the base anchor
 * behaviour unchanged: it places its transform at an anchor point and registers a movable
 * PlayerPiece.
 */
using System.Diagnostics;
using Assets.Scripts.Player.Bases;
using JetBrains.Annotations;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.Player.AssertionTests
{
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization",
        "CA1303:Do not pass literals as localized parameters", MessageId = "UnityEngine.Debug.Log(System.Object)")]
    [UsedImplicitly]
    public sealed class AssertPlayerAnchorScaleIsConstant : PlayerAnchorBase
    {
    }
}
