/*
 * Tests whether a world point falls inside a camera's view by converting it to viewport
 * coordinates and checking that x and y lie strictly between 0 and 1. The overloads take a Vector3
 * or a Vector2 (converted with z=0), with either an explicit camera or Camera.main.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSRenderingUtils {
    [UsedImplicitly]
    public class PointIsIn {
        /// <summary>
        /// Dividing by Ppm, which is 1, leaves the viewport point unchanged.
        /// </summary>
        private const int Ppm = 1;

        /// <exception cref="InvalidOperationException"></exception>
        public static bool CameraRenderingArea(Vector3 point, Camera theCamera) {
            Vector3 cameraViewPoint = theCamera.WorldToViewportPoint(point) / Ppm;
            return InsideRenderingArea(cameraViewPoint);
        }

        /// <exception cref="InvalidOperationException"></exception>
        public static bool CameraRenderingArea(Vector2 point, Camera theCamera) {
            Vector3 cameraViewPoint = theCamera.WorldToViewportPoint(point) / Ppm;
            return InsideRenderingArea(cameraViewPoint);
        }

        /// <exception cref="Exception"></exception>
        public static bool CameraRenderingArea(Vector3 point) {
            // Camera.main is the camera tagged MainCamera; without one the call throws instead of
            // measuring.
            if (Camera.main == null)
                throw new Exception(
                    "to call this method without a camera there must be a camera tagged MainCamera in the scene");
            Vector3 cameraViewPoint = Camera.main.WorldToViewportPoint(point) / Ppm;
            return InsideRenderingArea(cameraViewPoint);
        }

        /// <exception cref="Exception"></exception>
        public static bool CameraRenderingArea(Vector2 point) {
            if (Camera.main == null)
                throw new Exception(
                    "to call this method without a camera there must be a camera tagged MainCamera in the scene");
            Vector3 cameraViewPoint = Camera.main.WorldToViewportPoint(point) / Ppm;
            return InsideRenderingArea(cameraViewPoint);
        }

        private static bool InsideRenderingArea(Vector3 cameraViewPort) {
            // Bounds are exclusive, so a point exactly on an edge counts as outside; z (depth) is
            // not tested.
            return cameraViewPort.x > 0 && cameraViewPort.x < 1 && cameraViewPort.y > 0 && cameraViewPort.y < 1;
        }
    }
}
