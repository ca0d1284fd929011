/*
 * Sealed, empty MonoBehaviour component that has no behaviour of its own.
 */
using UnityEngine;

public sealed class DrawWireCubeGizmo : MonoBehaviour
{
}
