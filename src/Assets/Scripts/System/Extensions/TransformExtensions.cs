using Assets.Scripts.System.Constants;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    /// <summary>
    /// Métodos de extensão da classe Transform.
    /// </summary>
    public static class TransformExtensions
    {
        /// <summary>
        /// Obtém o componente de tipo T caso este já esteja anexado a este Transform ou o adiciona caso
        /// o mesmo ainda não tenha sido anexado ao mesmo.
        /// </summary>
        /// <typeparam name="T">Componente em questão.</typeparam>
        public static T GetOrAddComponent<T>(this Transform t) where T : Component
        {
            T component = t.GetComponent<T>();
            // GetComponent looks only at this GameObject, so a T on a child still leads to a new
            // one being added.
            return !component.IsNull() ? component : t.gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Verifica se essa tag é uma das tags passadas.
        /// </summary>
        public static bool TagIsIn(this Transform t, params string[] tags)
        {
            // Calls CompareTag once per tag. An empty tag list returns false.
            return tags.Any(t.CompareTag);
        }

        /// <summary>
        /// Obtém a localPosition.x desse transform.
        /// </summary>
        public static float LocalXPos(this Transform transform) { return transform.localPosition.x; }
        /// <summary>
        /// Obtém a localPosition.y desse transform.
        /// </summary>
        public static float LocalYPos(this Transform transform) { return transform.localPosition.y; }
        /// <summary>
        /// Obtém a localPosition.z desse transform.
        /// </summary>
        public static float LocalZPos(this Transform transform) { return transform.localPosition.z; }

        /// <summary>
        /// Define a localPosition.x desse transform.
        /// </summary>
        public static Transform LocalXPos(this Transform transform, float x)
        {
            // localPosition returns a copy, so the whole vector is rebuilt. The setters return the
            // transform for chaining, as in t.LocalXPos(1).LocalYPos(2).
            transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
            return transform;
        }

        /// <summary>
        /// Define a localPosition.y desse transform.
        /// </summary>
        public static Transform LocalYPos(this Transform transform, float y)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
            return transform;
        }

        /// <summary>
        /// Define a localPosition.z desse transform.
        /// </summary>
        public static Transform LocalZPos(this Transform transform, float z)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
            return transform;
        }

        /// <summary>
        /// Obtém a position.x desse transform.
        /// </summary>
        public static float XPos(this Transform transform) { return transform.position.x; }
        /// <summary>
        /// Obtém a position.y desse transform.
        /// </summary>
        public static float YPos(this Transform transform) { return transform.position.y; }
        /// <summary>
        /// Obtém a position.z desse transform.
        /// </summary>
        public static float ZPos(this Transform transform) { return transform.position.z; }

        /// <summary>
        /// Define a position.x desse transform.
        /// </summary>
        public static Transform XPos(this Transform transform, float x)
        {
            // World-space setters. Under a parent, Unity changes localPosition to whatever gives
            // this world position.
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
            return transform;
        }

        /// <summary>
        /// Define a position.y desse transform.
        /// </summary>
        public static Transform YPos(this Transform transform, float y)
        {
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
            return transform;
        }

        /// <summary>
        /// Define a position.z desse transform.
        /// </summary>
        public static Transform ZPos(this Transform transform, float z)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, z);
            return transform;
        }

        /// <summary>
        /// Define a localScale.x desse transform.
        /// </summary>
        public static Transform SetXScale(this Transform transform, float x)
        {
            // These write localScale, so the size on screen still depends on parent scales.
            transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
            return transform;
        }

        /// <summary>
        /// Define a localScale.y desse transform.
        /// </summary>
        public static Transform SetYScale(this Transform transform, float y)
        {
            transform.localScale = new Vector3(transform.localScale.x, y, transform.localScale.z);
            return transform;
        }

        /// <summary>
        /// Define a localScale.z desse transform.
        /// </summary>
        public static Transform SetZScale(this Transform transform, float z)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, z);
            return transform;
        }

        /// <summary>
        /// Coloca esse transform para uma posição bem longe, seguro para se esconder.
        /// </summary>
        public static void SetOutOfTheWay(this Transform transform)
        {
            // The value is used as a local position, so where it lands depends on the parent.
            transform.localPosition = Vectors.OutOfTheWayPosition;
        }

        /// <summary>
        /// Coloca esse transform para uma posição bem longe no eixo z, seguro para se esconder,
        /// porém ainda mantendo seu X e Y originais.
        /// </summary>
        public static void SetOutOfTheWayOnZAxis(this Transform transform)
        {
            // Only z changes, to -10000 in local space. x and y stay put.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -10000);
        }
    }
}
