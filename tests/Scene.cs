using System.Collections;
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
        }
    }
}
