/*
 * Each frame, this snaps the object's world position up to whole numbers on all three axes.
 */
using UnityEngine;

public class ForceTransformToIntegerCoordinates : MonoBehaviour
{
    #region Methods

    private void Update()
    {
        var x = transform.position.x;
        var y = transform.position.y;
        var z = transform.position.z;

        // This uses the ceiling rather than rounding, so 1.2 becomes 2 and -1.7 becomes -1.
        transform.position = new Vector3(Mathf.CeilToInt(x), Mathf.CeilToInt(y), Mathf.CeilToInt(z));
    }

    #endregion Methods
}
