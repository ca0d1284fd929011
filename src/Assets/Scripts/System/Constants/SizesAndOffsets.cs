using UnityEngine;

namespace Assets.Scripts.System.Constants {
    /// <summary>
    /// Sizes in world units; with PixelsPerMeter at 1, pixels and units are the same.
    /// </summary>
    public static class SizesAndOffsets {
        public const float      BorderThickness                = 0;
        public const int        PixelsPerMeter                 = 1;
        public const float      CameraAnchorsCapsuleCollidersRadius = 66;
        public const float      CameraAnchorsCapsuleCollidersHeight = 750;
        public const int        CameraAnchorsCapsuleCollidersDirection = 2;
        public const float      MouseInputRaycastRadius = 0.025f;
        // MainCameraResolution can only be called once the Start methods are called, and not in the Constructor or Awake
        // because it gets the resolution from the tk2dCamera component which is initialized only in Start
        static tk2dCamera mainCamera;
        public static Vector2 MainCameraResolution { get { return MainCamera.NativeResolution; } }
        public static float     MinCoordinateX                 { get { return 0; } }
        public static float     MinCoordinateY                 { get { return 0; } }
        public static float     MaxCoordinateX                 { get { return MainCameraResolution.x; } }
        public static float     MaxCoordinateY                 { get { return MainCameraResolution.y; } }

        /// <summary>
        /// Cached after the first use; Camera.main must exist and carry a tk2dCamera by then or
        /// this throws.
        /// </summary>
        public static tk2dCamera MainCamera {
            get { return mainCamera ?? (mainCamera = Camera.main.GetComponent<tk2dCamera>()); } 
        }
    }
}
