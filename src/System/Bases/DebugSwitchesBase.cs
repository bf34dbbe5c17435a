/*
 * Decides whether a message of a given DebugLevel should be logged for one object. A level passes
 * only if CurrentLevel is not None, the global level is not Disabled, the level lies strictly
 * between None and Disabled, and it is no higher than CurrentLevel.
 */
using Assets.Scripts.System.Constants;

namespace Assets.Scripts.System.Bases
{
    public abstract class DebugSwitchesBase
    {
        /// <summary>
        /// Copied once when the instance is built, so later changes to the global level do not
        /// reach existing instances.
        /// </summary>
        protected readonly DebugLevel GlobalDebugLevel = GlobalDebugSwitches.GlobalDebugLevel;

        protected DebugSwitchesBase(DebugLevel level = DebugLevel.None)
        {
            CurrentLevel = level;
        }

        public DebugLevel CurrentLevel { get; set; }

        public virtual bool LevelAllows(DebugLevel level)
        {
            return LevelAllows((int) level);
        }

        private bool LevelAllows(int level)
        {
            return IsDebuggingEnabledInThisObject()
                   && ThisIsAValidDebugLevelState(level)
                   && !(level > (int) CurrentLevel);
        }

        protected virtual bool IsDebuggingEnabledInThisObject()
        {
            return CurrentLevel != DebugLevel.None
                   && GlobalDebugLevel != DebugLevel.Disabled;
        }

        private bool ThisIsAValidDebugLevelState(int level)
        {
            return level > (int) DebugLevel.None && level < (int) DebugLevel.Disabled;
        }
    }
}
