/*
 * IsEmpty compares an Action for delegate equality with the shared Misc.EmptyAction placeholder.
 */
using System;
using Assets.Scripts.System.Constants;

namespace Assets.Scripts.System.Extensions
{
    public static class ActionExtensions
    {
        public static bool IsEmpty(this Action action)
        {
            return action == Misc.EmptyAction;
        }
    }
}
