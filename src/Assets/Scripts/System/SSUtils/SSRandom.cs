/*
 * Static random helpers built on UnityEngine.Random, so they all share its global state. The
 * position helpers draw each component uniformly between bounds. The colour helpers share one
 * scheme that sets one channel to a maximum, one to zero and one to a random fraction.
 */
using System;
using Assets.Scripts.System.Constants;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.System.SSUtils {
    internal class SSRandom {
        public static Vector3 PositionInsideTheScreenWithFixedDepth(float z) {
            float minCoordX = SizesAndOffsets.MinCoordinateX;
            float maxCoordX = SizesAndOffsets.MaxCoordinateX;

            float minCoordY = SizesAndOffsets.MinCoordinateY;
            float maxCoordY = SizesAndOffsets.MaxCoordinateY;

            float xRand = Random.Range(minCoordX, maxCoordX);
            float yRand = Random.Range(minCoordY, maxCoordY);

            return new Vector3(xRand, yRand, z);
        }

        /// <summary>
        /// Redraws on all three axes while the squared distance to p3 is under minDist squared,
        /// which avoids a square root. After at most ten redraws the last candidate is returned
        /// even if it is still too close.
        /// </summary>
        public static Vector3 XYPointBetweenTwoPointsWithAtLeastThisDistanceFromPoint(Vector3 p1, Vector3 p2, Vector3 p3,
            float minDist) {
            Vector3 vec3 = Vector3(p1, p2);
            for (int attempts = 0;
                attempts < 10 && (vec3 - p3).sqrMagnitude < minDist*minDist;
                attempts++, vec3 = Vector3(p1, p2)) {
            }
            return vec3;
        }

        public static Vector3 XYPointBetweenTwoPoints(Vector3 p1, Vector3 p2) {
            return SkewedXYPointBetweenTwoPoints(p1, p2, -1, -1);
        }
        /// <summary>
        /// Positive weights scale the whole corner vectors (xWeight scales p1, yWeight scales p2, z
        /// included), widen the draw range by the same factor and clamp the result back between the
        /// corners. Example: p1=(0,0,0), p2=(10,10,0), xWeight=2: x is drawn in [0,20] and clamped
        /// to [0,10], so about half the draws give 10.
        /// </summary>
        public static Vector3 SkewedXYPointBetweenTwoPoints(Vector3 p1, Vector3 p2, float xWeight, float yWeight) {
            if (!Mathf.Approximately(p1.z, p2.z)) {
                Debug.Log("this should only be used with points that are in the same depth. Using z of the first point");
            }

            if (xWeight > 0)
                p1 = xWeight*p1;

            if (yWeight > 0)
                p2 = yWeight*p2;


            float workXWeight = xWeight < 0 ? 1 : xWeight;
            float workYWeight = yWeight < 0 ? 1 : yWeight;

            float x = Mathf.Clamp(Random.Range(workXWeight*p1.x, workXWeight*p2.x), p1.x, p2.x);
            float y = Mathf.Clamp(Random.Range(workYWeight*p1.y, workYWeight*p2.y), p1.y, p2.y);
            return new Vector3(x, y, p1.z);
        }

        public static Vector3 Vector3(Vector3 v1, Vector3 v2) {
            float x = Random.Range(v1.x, v2.x);
            float y = Random.Range(v1.y, v2.y);
            float z = Random.Range(v1.z, v2.z);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Example: choice 0 with order true gives (r,1,0), and with order false gives (r,0,1);
        /// alpha stays 1. The two overloads below divide or multiply the two non-zero channels by
        /// their argument.
        /// </summary>
        public static Color RandomColor() {
            Color c = new Color(1f, 1f, 1f, 1f);
            bool order = Random.value > .5f;
            float r = Random.value;
            int choice = Random.Range(0, 3);
            c[choice] = r;
            c[(choice + (order ? 1 : 2))%3] = 1f;
            c[(choice + (!order ? 1 : 2))%3] = 0f;
            return c;
        }

        public static Color RandomColor(float saturation) {
            Color c = new Color(1f, 1f, 1f, 1f);
            bool order = Random.value > .5f;
            float r = Random.value;
            int choice = Random.Range(0, 3);
            c[choice] = r/saturation;
            c[(choice + (order ? 1 : 2))%3] = 1/saturation;
            c[(choice + (!order ? 1 : 2))%3] = 0f;
            return c;
        }

        public static Color RandomColorHSV(float value) {
            Color c = new Color(1f, 1f, 1f, 1f);
            bool order = Random.value > .5f;
            float r = Random.value;
            int choice = Random.Range(0, 3);
            c[choice] = r*value;
            c[(choice + (order ? 1 : 2))%3] = value;
            c[(choice + (!order ? 1 : 2))%3] = 0f;
            return c;
        }

        /// <summary>
        /// Empty input returns default(T); integer Random.Range excludes its upper bound, so only
        /// valid indices are drawn.
        /// </summary>
        public static T PickOne<T>(params T[] choices) {
            return choices.Length == 0 ? default(T) : choices[Random.Range(0, choices.Length)];
        }

        public static int ZeroOrOne() {
            return Random.Range(0, 2);
        }
    }
}
