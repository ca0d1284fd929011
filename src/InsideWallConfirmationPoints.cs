/*
 * Each physics step, this combines a top and a bottom probe into player-wide wall state and
 * publishes it through static flags. The player counts as inside when both probes are inside an
 * inner wall, and as penetrating when either probe touches a wall while not inside. Entering and
 * leaving penetration play start and end sounds, while inside transitions only log.
 */
using Assets.Scripts.System.Constants;
using DarkTonic.MasterAudio;
using UnityEngine;

public class InsideWallConfirmationPoints : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// These are static, so other scripts read them through the class and every instance writes the
    /// same shared values.
    /// </summary>
    [HideInInspector]
    public static bool IsThePlayerPenetratingTheWall;
    [HideInInspector]
    public static bool IsThePlayerInside;
    [HideInInspector]
    public static bool TopIsPenetrating;
    [HideInInspector]
    public static bool BottomIsPenetrating;

    [SerializeField]
    private bool drawDebugLine;

    private RaycastHit raycastHit;

    [SerializeField]
    private InsideWallConfirmationPoint top;

    [SerializeField]
    private InsideWallConfirmationPoint bottom;

    [SerializeField]
    private LayerMask wallLayerMask;

    private bool wasInside;
    private bool wasPenetrating;

    #endregion Fields

    #region Methods

    private void FixedUpdate()
    {
        if (drawDebugLine)
        {
            Debug.DrawLine(top.transform.position, bottom.transform.position, Color.white);
        }

        TopIsPenetrating = top.IsPenetrating();
        BottomIsPenetrating = bottom.IsPenetrating();

        // Penetration is computed before IsThePlayerInside is refreshed, so it uses the previous
        // step's inside value. On the step when both probes first become inside, a penetrating
        // probe still counts for one more step.
        wasPenetrating = IsThePlayerPenetratingTheWall;
        IsThePlayerPenetratingTheWall = !IsThePlayerInside && (top.IsPenetrating() || bottom.IsPenetrating());

        // The sounds fire only on edge changes, so staying in the wall plays the start sound once.
        if (!wasPenetrating && IsThePlayerPenetratingTheWall)
        {
            MasterAudio.PlaySound("fx_wall_penetrate");
            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.Log("penetrating the wall.");
            }
        }
        else if (wasPenetrating && !IsThePlayerPenetratingTheWall)
        {
            MasterAudio.PlaySoundAndForget("fx_wall_penetrate_end");
            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.Log("NO LONGER penetrating the wall.");
            }
        }

        wasInside = IsThePlayerInside;
        // Both probes must be inside; if only one is inside, this stays false.
        IsThePlayerInside = top.IsInside() && bottom.IsInside();

        if (!wasInside && IsThePlayerInside)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.Log("INSIDE THE WALL");
            }
        }
        else if (wasInside && !IsThePlayerInside)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.Log("NO LONGER INSIDE THE WALL");
            }
        }
    }

    #endregion Methods
}
