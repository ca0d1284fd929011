/*
 * Switches between GameScreen objects by type. ActivateScreen tells every screen found at Awake
 * whether it is the one to show, and a short cooldown drops further requests in the meantime. The
 * query methods report the first active screen's type, whether any screen is active and how many
 * are.
 */
using System.Linq;
using Assets.Scripts.System.Constants;
using JetBrains.Annotations;
using UnityEngine;

[UsedImplicitly]
public class ScreensManager : MonoBehaviour {

    public enum ScreenType {
        Menu,
        GameOver,
        About,
        Game,
        PreGame,
        None
    }

    private GameScreen[] allScreens;

    private float coolDownTime = 0.5f;
    private bool coolingDown;

    // Use this for initialization
    private void Awake() {
        // Filled once; screens that appear later are not managed.
        allScreens = FindObjectsOfType<GameScreen>();
        if (GlobalDebugSwitches.DebugInfoEnabled)
            Debug.Log("found " + allScreens.Length + " screens.");
    }

    public void ActivateScreen(ScreenType screenType, bool noDelay = false) {
        if (!noDelay && coolingDown)
            return;
        
        foreach (var screen in allScreens) {
            bool isThisScreenToBeActivated = (screen.ScreenType == screenType);
            // A cooldown starts only when the target screen is inactive and no cooldown is
            // running. noDelay skips the guard and ends the cooldown after a zero wait.
            if (!coolingDown && !screen.gameObject.activeInHierarchy) {
                if (isThisScreenToBeActivated) {
                    coolingDown = true;
                    System.Managers.TaskManager.TaskManager.WaitFor(noDelay ? 0f : coolDownTime).Then(() => {
                        coolingDown = false;
                    });
                }
            }
            screen.Activate(isThisScreenToBeActivated);
        }
    }

    public bool AValidScreenIsActivated() {
        return !(CurrentScreenType() == ScreenType.None);
    }

    public int TotalActiveScreens() {
        return allScreens
            .Where(gameScreen => gameScreen.isActiveAndEnabled)
            .Count();
    }

    public ScreenType CurrentScreenType() {
        // Returns the first active and enabled screen in array order, or None if there is none.
        foreach (var screen in allScreens.Where(gameScreen => gameScreen.isActiveAndEnabled)) {
            return screen.ScreenType;
        }
        return ScreenType.None;
    }
}
