/*
 * A sealed, member-less subclass of PlayerAnchorBase, so it behaves exactly like the base anchor:
 * it snaps to one anchor point and sets up a movable, non-resizable PlayerPiece.
 */
using System.Diagnostics;
using Assets.Scripts.Player.Bases;
using JetBrains.Annotations;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.Player.AssertionTests
{
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization","CA1303:Do not pass literals as localized parameters", MessageId = "UnityEngine.Debug.Log(System.Object)")]
    [UsedImplicitly]
    public sealed class AssertPlayerPosition : PlayerAnchorBase
	{
	}

}
