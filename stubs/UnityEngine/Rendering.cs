// Stand-in for the Unity engine (UnityEngine): cameras, renderers, text meshes and the small
// types and attributes that the game's scripts name. Nothing is drawn.
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox,
        Depth,
        Nothing
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags;
        public float orthographicSize = 5f;
        public float aspect = 1.5f;

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// For an orthographic camera at its transform's position: (0,0) is the bottom left and
        /// (1,1) the top right of what it shows.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var offset = position - transform.position;
            return new Vector3(0.5f + offset.x / (2f * orthographicSize * aspect), 0.5f + offset.y / (2f * orthographicSize), offset.z);
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// Renders a TextMesh: no font metrics, each visible character is characterSize wide and each
    /// line characterSize high.
    /// </summary>
    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                var textMesh = GetComponent<TextMesh>();
                if (textMesh == null) return base.bounds;
                var text = textMesh.richText ? Regex.Replace(textMesh.text, "<[^<>]*>", string.Empty) : textMesh.text;
                var lines = text.Split('\n');
                var size = new Vector3(lines.Max(l => l.Length), lines.Length) * textMesh.characterSize;
                return new Bounds(transform.position, size);
            }
        }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public bool richText = true;
        public float characterSize = 1f;
    }

    public struct LayerMask
    {
        public int value;
    }

    public struct RaycastHit
    {
    }

    public class AnimationCurve
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type Type;

        public RequireComponent(Type type)
        {
            Type = type;
        }
    }
}
