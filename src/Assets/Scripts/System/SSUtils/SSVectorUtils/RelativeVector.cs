/*
 * Component-wise helpers computing base * scale + offset. LocalPosition scales and offsets,
 * AbsoluteLocalPosition adds without scaling, and Scale multiplies without an offset. The
 * one-argument overloads return their argument.
 */
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSVectorUtils {
    public static class RelativeVector {
        /// <summary>
        /// Example: base (2,3,4), scale (0.5,2,1) and offset (1,1,1) give (2,7,5).
        /// </summary>
        private static Vector3 Create(Vector3 baseVector, Vector3 scalingVector, Vector3 relativeToVector) {
            float x = baseVector.x*scalingVector.x + relativeToVector.x;
            float y = baseVector.y*scalingVector.y + relativeToVector.y;
            float z = baseVector.z*scalingVector.z + relativeToVector.z;

            return new Vector3(x, y, z);
        }

        private static Vector3 Create(Vector3 baseVector, Vector3 scalingVector) {
            return Create(baseVector, scalingVector, Vector3.zero);
        }

        public static Vector3 LocalPosition(Vector3 basePosition, Vector3 localScale, Vector3 localPosition) {
            return Create(basePosition, localScale, localPosition);
        }

        /// <summary>
        /// Zero times one plus localPosition, so the input comes back unchanged.
        /// </summary>
        public static Vector3 LocalPosition(Vector3 localPosition) {
            return LocalPosition(Vector3.zero, Vector3.one, localPosition);
        }

        public static Vector3 AbsoluteLocalPosition(Vector3 basePosition, Vector3 localPosition) {
            return Create(basePosition, Vector3.one, localPosition);
        }

        public static Vector3 Scale(Vector3 baseScale, Vector3 localScale) {
            return Create(baseScale, localScale);
        }

        public static Vector3 Scale(Vector3 localScale) {
            return Scale(Vector3.one, localScale);
        }
    }
}
