/*
 * Shared Vector3 values, held as static readonly because a struct cannot be const.
 */
using UnityEngine;

namespace Assets.Scripts.System.Constants
{
    public static class Vectors
    {
        public static readonly Vector3 OutOfTheWayPosition              = new Vector3(-100,-100,0);
        public static readonly Vector3 CameraAnchorsCapsuleCollidersCenter = new Vector3(0, 0, -2.5f);
    }
}
