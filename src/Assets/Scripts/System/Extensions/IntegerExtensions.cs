/*
 * True when every value equals subject, and also true for null or empty values. For example,
 * 3.EqualsAll(3, 3) is true and 3.EqualsAll(3, 4) is false.
 */
using System.Linq;

namespace Assets.Scripts.System.Extensions
{
    public static class IntegerExtensions
    {
        public static bool EqualsAll(this int subject, params int[] values)
        {
            if (values == null || values.Length == 0)
                return true;
            return values.All(v => v == subject);
        }
    }
}
