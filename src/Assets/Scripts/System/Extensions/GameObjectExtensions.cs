/*
 * Helpers that walk up from a named child object to its parent. Parent falls back to the object
 * itself when it has no parent.
 */
using Assets.Scripts.System.Constants;
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    public static class GameObjectExtensions
    {
        public static GameObject RootGameObject(this GameObject go)
        {
            // Assumes an object named ColliderContainer or Main always has a parent.
            if (go.transform.name == Strings.ObjectNames.ColliderContainer || go.transform.name == Strings.ObjectNames.MainGameObject)
                return go.transform.parent.gameObject;
            return go;
        }
        public static GameObject Parent(this GameObject go)
        {
            var parent = go.transform.parent;
            return ObjectExtensions.IsNull(parent) ? go : go.transform.parent.gameObject;
        }
        public static void SetOutOfTheWay(this GameObject go)
        {
            go.transform.SetOutOfTheWay();
        }
    }
}
