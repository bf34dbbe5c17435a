/*
 * One shared no-op delegate; KeyInputEventsHandler compares handlers against it to spot
 * unregistered keys.
 */
using System;

namespace Assets.Scripts.System.Constants
{
	public static class Misc
	{
		public static readonly Action EmptyAction = () => {};
	}
}
