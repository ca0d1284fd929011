/*
 * Plays this object's tk2d animation again and again at random intervals. Each cycle waits for the
 * current clip to end, a random delay and the object being active, plays the clip once, and then
 * schedules the next cycle. The waiting flag keeps two cycles from running at once.
 */
using System.Constants;
using System.Managers.TaskManager;
using Assets.Scripts.System.Constants;
using UnityEngine;

public class PlayerIddleSprite : MonoBehaviour
{
    [SerializeField] private float repeatDelay = 2f;

    private tk2dSpriteAnimator animator;
    private bool waiting;

    void Awake()
    {
        animator = GetComponent<tk2dSpriteAnimator>();
    }

    void Start()
    {
        AnimateAtRandomIntervals();
    }

    private float RandomDelay()
    {
        // Uniform in repeatDelay ± 1 with a floor of 0.5: the default 2 gives 1 to 3 seconds, and
        // 1 would give 0 to 2, raised to 0.5.
        return Mathf.Max(0.5f, Random.Range(repeatDelay - 1f, repeatDelay + 1f));
    }

    private void AnimateAtRandomIntervals()
    {
        if (waiting)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("already waiting. Doing nothing...");
            return;
        }

        waiting = true;
        if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("waiting to play idle animation...");

        // RandomDelay is drawn when the chain is built, not when the wait starts. The last step
        // calls this method again, which starts the next cycle.
        TaskManager.WaitUntil(x => !animator.Playing)
            .WaitFor(RandomDelay())
            .ThenWaitUntil(x => gameObject.activeInHierarchy)
            .Then(() => { if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("playing idle animation!"); })
            .Then(() =>
            {
                animator.Play();
            })
            .Then(() =>
            {
                waiting = false;
            })
            .Then(AnimateAtRandomIntervals);
    }
}
