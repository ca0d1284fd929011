/*
 * Empty abstract MonoBehaviour that event handler components derive from.
 */
using UnityEngine;

namespace Assets.Scripts.System.EventHandlers.Bases
{
    public abstract class EventHandlerBase : MonoBehaviour
    {
    }
}
