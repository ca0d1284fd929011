/*
 * Process-wide read-only debug flags and a debug level, which other scripts test before logging,
 * such as DebugInfoEnabled guarding Debug.Log in the player tile and powerup scripts.
 */
using System.Managers;

namespace Assets.Scripts.System.Constants
{
    public static class GlobalDebugSwitches {
        #region Debug Switches
        public static readonly DebugLevel GlobalDebugLevel;
        public static readonly bool           VerboseDebugInfo;
        public static readonly bool           DebugErrorsEnabled;
        public static readonly bool           DebugWarningsEnabled;
        public static readonly bool           DebugInfoEnabled;
        public static readonly bool           ShowScriptsExecutionTime;
        public static readonly bool           InitializationPoints;

        #endregion
    }
}
