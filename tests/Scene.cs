using System.Collections;
using Assets.Scripts.System.Constants;
using Example;
using Xunit;
using System.Managers;
using System.Reflection;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// Unloads the last scene and what the game keeps static from it, so tests don't leak.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// Loads the example's scene and runs its first frame.
        /// </summary>
        public static GameScene Load()
        {
            ClearStatics();
            var scene = new GameScene();
            Host.Frame();
            return scene;
        }

        /// <summary>
        /// Loads the scene and starts a new game from the menu.
        /// </summary>
        public static GameScene InGame()
        {
            var scene = Load();
            Play("wait 2.5", "submit");
            return scene;
        }

        /// <summary>
        /// Types the commands as a player does, e.g. "right 1.5" or "submit".
        /// </summary>
        public static void Play(params string[] commands)
        {
            foreach (var command in commands) Assert.True(Program.Run(command));
        }

        public static void ClearStatics()
        {
            Host.Reset();
            var listeners = typeof(EventsManager).GetField("EventsToHandlers", BindingFlags.Static | BindingFlags.NonPublic);
            ((IDictionary)listeners.GetValue(null)).Clear();
            InsideWallConfirmationPoints.IsThePlayerInside = false;
            InsideWallConfirmationPoints.IsThePlayerPenetratingTheWall = false;
            InsideWallConfirmationPoints.TopIsPenetrating = false;
            InsideWallConfirmationPoints.BottomIsPenetrating = false;
            ExtraCollider.IsInsideSpecialZone = false;
            typeof(SizesAndOffsets).GetField("mainCamera", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
    }
}
