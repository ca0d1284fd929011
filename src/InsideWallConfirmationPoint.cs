/*
 * Tracks whether one probe point's trigger overlaps the inner-wall layer and the walls layer, and
 * exposes both as booleans. OnTriggerStay sets a flag while the overlap persists and OnTriggerExit
 * clears it, logging each transition when debug info is on. InsideWallConfirmationPoints reads a
 * top and a bottom instance every physics step.
 */
using System.Constants;
using Assets.Scripts.System.Constants;
using UnityEngine;

public class InsideWallConfirmationPoint : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private LayerMask innerWallLayerMask;

    private bool isInside;
    private bool isPenetrating;

    #endregion Fields

    #region Methods

    private void OnTriggerExit(Collider e)
    {
        // Thanks to the guard, logging and clearing happen only on a real transition, and an exit
        // while the flag is already false does nothing.
        if (isInside && e.gameObject.layer == Misc.InnerWallLayer)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.Log($"{gameObject.name} Is NO LONGER inside the wall");
            }

            isInside = false;
        }

        if (isPenetrating && e.gameObject.layer == Misc.WallsLayer)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.Log($"{gameObject.name} Is NO LONGER PENETRATING the wall");
            }

            isPenetrating = false;
        }
    }

    private void OnTriggerStay(Collider e)
    {
        // Because this uses Stay rather than Enter, if one overlapping inner-wall collider exits
        // while another still overlaps, the flag is set again on the next physics step.
        if (!isInside && e.gameObject.layer == Misc.InnerWallLayer)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.Log($"{gameObject.name} is now INSIDE the wall");
            }

            isInside = true;
        }

        if (!isPenetrating && e.gameObject.layer == Misc.WallsLayer)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.Log($"{gameObject.name} Is PENETRATING the wall");
            }

            isPenetrating = true;
        }
    }

    /// <summary>
    /// Both getters return the state as of the most recently processed trigger callbacks.
    /// </summary>
    public bool IsInside()
    {
        return isInside;
    }

    public bool IsPenetrating()
    {
        return isPenetrating;
    }

    #endregion Methods
}
