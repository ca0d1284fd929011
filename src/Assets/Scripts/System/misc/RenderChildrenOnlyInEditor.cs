/*
 * In Awake, switches off every Renderer found on this object and its children, so they show while
 * editing but are hidden once play starts.
 */
using UnityEngine;

namespace Assets.Scripts.System.misc
{
    public sealed class RenderChildrenOnlyInEditor : MonoBehaviour
    {
        void Awake() {
          Renderer[] rendererInChildren = transform.GetComponentsInChildren<Renderer>();
          foreach(Renderer renderer in rendererInChildren)
          {
              renderer.enabled = false;
          }
        }
    }
}
