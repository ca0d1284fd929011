/*
 * Shared values: the version string, a no-op Action, a small float tolerance, and physics layer
 * numbers compared with GameObject.layer, such as PlayerLayer (20) in Powerup.
 */
using UnityEngine;

namespace System.Constants
{
    public static class Misc {
        public static string Version = "0.0.5";
        public static readonly Action EmptyAction = () => { return; };
        public static readonly float Delta        = 0.001f;
        public static int StaticEnvironmentLayer = 14;
        public static int InnerWallLayer = 15;
        public static int SpecialRoomLayer = 19;
        public static int PlayerLayer = 20;
        public static int PowerupsLayer = 21;
        public static int WallsLayer = 16;
        public static int SpikesLayer = 17;
        public static int SpikesBaseLayer = 18;
    }
}
