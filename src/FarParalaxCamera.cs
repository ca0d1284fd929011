/*
 * Every frame, in edit mode as well, this forces the attached camera's clear flags back to Nothing
 * so that it never clears before drawing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FarParalaxCamera : MonoBehaviour
{
    #region Methods

    private new Camera camera;

    private void Start()
    {
        camera = GetComponent<Camera>();
    }

    private void Update()
    {
        if (camera.clearFlags != CameraClearFlags.Nothing)
        {
            camera.clearFlags = CameraClearFlags.Nothing;
        }
    }

    #endregion Methods
}
