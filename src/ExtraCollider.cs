/*
 * Trigger handler that reacts to powerups and special-room zones on behalf of the assigned player.
 * Entering a powerup-layer trigger resets the player's life. Entering a special-room trigger flags
 * the player, plays a sound, shows the glow sprite and sets a static flag, and exiting reverses
 * each of those steps.
 */
using Assets.Scripts.System.Constants;
using DarkTonic.MasterAudio;
using UnityEngine;
using Constants = System.Constants;

public class ExtraCollider : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Static, so one value is shared by every ExtraCollider instance and the last enter or exit
    /// written wins.
    /// </summary>
    public static bool IsInsideSpecialZone;

    [SerializeField]
    private Player player;

    #endregion Fields

    #region Methods

    private void OnTriggerEnter(Collider col)
    {
        // This compares the collider GameObject's layer index for equality, not a layer mask, so
        // child layers of the other object do not count.
        if (col.gameObject.layer == Constants.Misc.PowerupsLayer)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.Log("Collected powerup. Resetting life...");
            }

            player.ResetLife();
        }
        else if (col.gameObject.layer == Constants.Misc.SpecialRoomLayer)
        {
            player.insideSpecialRoom = true;

            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.LogWarning("SPECIAL ENTER");
            }

            MasterAudio.PlaySound("fx_player_nearspecialtile");

            player.SetOnlyThisSpriteActive(player.PlayerSprites.glow);

            IsInsideSpecialZone = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.layer == Constants.Misc.SpecialRoomLayer)
        {
            player.insideSpecialRoom = false;

            if (GlobalDebugSwitches.DebugInfoEnabled)
            {
                Debug.LogWarning("SPECIAL EXIT");
            }

            // Stops every playing instance of the sound started on entry, not just the most recent
            // one.
            MasterAudio.StopAllOfSound("fx_player_nearspecialtile");

            // Restores the idle sprite, whatever sprite was showing before entry.
            player.SetOnlyThisSpriteActive(player.PlayerSprites.Iddle);

            IsInsideSpecialZone = false;
        }
    }

    #endregion Methods
}
