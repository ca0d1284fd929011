/*
 * Null test for Unity objects that is also true for destroyed objects, which compare equal to
 * null.
 */
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this Object obj)
        {
            return obj == null || obj.Equals(null);
        }
    }
}
