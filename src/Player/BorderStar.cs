/*
 * A behaviour that requires a tk2dSprite; its single operation, MoveTo, sets its world position
 * directly.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Player
{
	[UsedImplicitly]
	[RequireComponent(typeof (tk2dSprite))]
	public class BorderStar : MonoBehaviour
	{
		public void MoveTo(Vector3 newPosition)
		{
			transform.position = newPosition;
		}
	}
}
