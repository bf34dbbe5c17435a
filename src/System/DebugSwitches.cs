/*
 * A concrete DebugSwitchesBase subclass that only passes its DebugLevel through to the base
 * constructor.
 */
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System {
	public class DebugSwitches : DebugSwitchesBase {

		public DebugSwitches(DebugLevel level)
			: base(level) {}
	}
}
