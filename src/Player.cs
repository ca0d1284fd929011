/*
 * Moves a player character, shows its sprites and tracks its life in a Unity scene. Each physics
 * tick reads the Horizontal, Vertical and Submit axes, eases speed toward a target, scales it by a
 * wall slow-down factor and moves through CharacterController2D, while choosing which tk2d
 * animator is visible. Spike events cost life points, and the nested Sprites class fades every
 * sprite one step per hit, so opacity follows remaining life. Resting, running out of life or an
 * outside call all end in HandlePlayerDeath, which stops the task queues, sets Dead and later
 * calls FlowManager.GameOver. canMove starts false and only ResetPlayer sets it true, so the
 * player cannot move until ResetPlayer runs.
 */
using System;
using System.Collections.Generic;
using System.Constants;
using System.Constants.Enums;
using System.Linq;
using System.Managers;
using System.Events;
using System.Managers.TaskManager;
using Assets.Scripts.System.Constants;
using DarkTonic.MasterAudio;
using UnityEngine;
using Random = UnityEngine.Random;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Class containing all sprites, normal and glow versions, for each state of the player (floating, iddle, passing, dead, special)
    /// </summary>
    public class Sprites
    {
        /// <summary>
        /// Number of fade steps, equal to the starting life, so each step is 1/alphaSteps: with 5
        /// steps each hit removes 0.2 of opacity.
        /// </summary>
        readonly int alphaSteps;

        /// <summary>
        /// All the sprites in a container, to be able to perform transformations such as making all of them more or less transparent
        /// </summary>
        public List<tk2dSpriteAnimator> All;


        private float alpha = 1f;

        public Sprites(tk2dSpriteAnimator[] sprites, int playerInitialHealth)
        {
            alphaSteps = playerInitialHealth;

            All = new List<tk2dSpriteAnimator>(sprites);
            // Alpha starts one step below opaque (0.8 with 5 steps), but sprite colors are not
            // touched here; they only take Alpha when a method that writes colors runs.
            Alpha = 1f - AlphaStep();
        }

        // SPRITES
        public tk2dSpriteAnimator Floating;
        public tk2dSpriteAnimator Iddle;
        public tk2dSpriteAnimator Passing;
        public tk2dSpriteAnimator passingTop;
        public tk2dSpriteAnimator passingBottom;
        public tk2dSpriteAnimator dead;
        public tk2dSpriteAnimator glow;
        private tk2dSpriteAnimator tmp;


        /// <summary>
        /// Filled by SetOnlyThisSpriteActive with the last sprite found active before a switch.
        /// </summary>
        public tk2dSpriteAnimator PreviousSprite;

        // all of them same alpha
        public float Alpha
        {
            get => alpha;
            private set => alpha = value;
        }

        private float AlphaStep()
        {
            return 1f / alphaSteps;
        }

        public void MakeMoreTransparent()
        {
            // Clamped at zero: with 5 steps, five calls go 0.8, 0.6, 0.4, 0.2, 0.
            Alpha = Mathf.Max(Alpha - AlphaStep(), 0f);
            UpdateColors();
        }

        public void MakeLessTransparent()
        {
            Alpha = Mathf.Min(Alpha + AlphaStep(), 1f);
            UpdateColors();
        }

        public void ResetAlpha()
        {
            Alpha = 1f;
            UpdateColors();
        }

        /// <summary>
        /// Drops any tint, such as the hurt color, back to white while keeping the shared Alpha.
        /// </summary>
        public void SetWhite()
        {
            foreach (var sprite in All)
            {
                sprite.Sprite.color = new Color(1f, 1f, 1f, Alpha);
            }
        }

        /// <summary>
        /// Keeps each sprite's current RGB tint and only replaces alpha.
        /// </summary>
        private void UpdateColors()
        {
            foreach (var sprite in All)
            {
                sprite.Sprite.color = new Color(sprite.Sprite.color.r, sprite.Sprite.color.g, sprite.Sprite.color.b, Alpha);
            }
        }

        /// <summary>
        /// Searches in the order of the array given to the constructor and returns null when none
        /// is active.
        /// </summary>
        public tk2dSpriteAnimator Active()
        {
            return All.FirstOrDefault(t => t.isActiveAndEnabled);
        }
    }


    /// <summary>
    /// Moved as a whole by ResetPlayer to put this player back at its last start point.
    /// </summary>
    [SerializeField] private PlayerRoot playerRoot;

    [SerializeField] private float acceleration = 30;
    private Vector3 amountToMove;
    public Transform Body;
    private CharacterController2D characterController;

    [SerializeField] private AnimationCurve wallSlowDownFactorCurve;
    [SerializeField] private float wallSlowDownFactor = 0.5f;
    private Vector2 currentSpeed;

    /// <summary>
    /// 1 normally; the passing queue sets it to wallSlowDownFactor until the player leaves the
    /// wall.
    /// </summary>
    private float currentSlowDownFactor = 1f;
    private bool penetratingAWall;

    /// <summary>
    /// Set from outside; when true, Submit rests at any time and leads to a Special game over.
    /// ResetPlayer clears it.
    /// </summary>
    public bool insideSpecialRoom;

    // sprites
    [SerializeField] tk2dSpriteAnimator floatingSprite;
    [SerializeField] tk2dSpriteAnimator iddleSprite;
    [SerializeField] tk2dSpriteAnimator passingSprite;
    [SerializeField] tk2dSpriteAnimator passingTopSprite;
    [SerializeField] tk2dSpriteAnimator passingBottomSprite;
    [SerializeField] tk2dSpriteAnimator deadSprite;
    [SerializeField] tk2dSpriteAnimator haloSprite;
    /// <summary>
    /// Prompt shown while resting is allowed.
    /// </summary>
    [SerializeField] tk2dSpriteAnimator pressToRestSprite;
    [SerializeField] tk2dSpriteAnimator specialGlowSprite;


    /// <summary>
    /// Solid wall collider, disabled partway through passing and enabled again once the player is
    /// neither inside nor penetrating a wall.
    /// </summary>
    [SerializeField] Collider nonTriggerWallCollider;
    /// <summary>
    /// Shown while inside a wall; while it is active the passing queue is not restarted.
    /// </summary>
    [SerializeField] PlayerRandomTile randomTile;

    [SerializeField] private Color hurtColor;
    [SerializeField] private float hurtBlinkDuration;
    [SerializeField] private float hurtBlinkRate;

    [SerializeField] private float dramaticWaitAfterDeath;

    [SerializeField] private float wallPenetrationDelayAfterAnimation = 0.3f;
    [SerializeField] private float horizontalRunSpeed = 12;
    [SerializeField] private float VerticalRunSpeed = 12;

    [SerializeField] private int initialLifePoints = 5;

    [SerializeField] private float hurtCoolDown = 0.3f;
    [SerializeField] private float randomTileTransformationCooldown = 0.3f;
    [SerializeField] private float timeIdleInsideWallUntilRest = 2f;
    [SerializeField] private float timeIdleInsideWallUntilForcedRest = 4f;


    /// <summary>
    /// Position this transform returns to on ResetPlayer.
    /// </summary>
    private Vector3 initialPlayerPosition;

    /// <summary>
    /// Taken in HandlePlayerDeath; its difference from initialPlayerPosition is how far ResetPlayer
    /// moves playerRoot.
    /// </summary>
    private Vector3 playerPositionOnDeath;

    private int currentLifePoints;

    private FlowManager flowManager;

    private bool hurting;

    private bool passing;
    private bool floating;
    private bool iddle;

    private bool canMove;
    public bool Dead;

    private bool resting;

    public Sprites PlayerSprites;


    private bool passingAnimationPlaying;
    private bool deadAnimationPlaying;

    /// <summary>
    /// Built on first wall penetration, reused by Restart and set to null on death so it is
    /// rebuilt.
    /// </summary>
    private TaskQueue PassingSpriteTransitionQueue;
    private bool randomTileTransformationCoolingDown;
    private TaskQueue hurtTaskQueue;

    /// <summary>
    /// Chooses the top, bottom or side passing animation.
    /// </summary>
    private Side wallTouchSide;
    private TaskQueue flashingHurtColorQueue;

    private bool countingTimeInsideWall;
    private float timeInsideTheWall;


    private void Awake()
    {
        // Save player position to reset it after finish
        initialPlayerPosition = transform.position;
        playerPositionOnDeath = initialPlayerPosition;

        // set initial life
        currentLifePoints = initialLifePoints;

        // get flow manager
        flowManager = FindObjectOfType<FlowManager>();

        // Get components
        characterController = GetComponent<CharacterController2D>();
        currentSpeed = new Vector2();

        // This array order is the order Active searches in. The halo and rest prompt are left out,
        // so they are neither faded nor hidden by SetOnlyThisSpriteActive.
        PlayerSprites = new Sprites(new[] {floatingSprite, iddleSprite, passingSprite, passingTopSprite, passingBottomSprite, deadSprite, specialGlowSprite}, initialLifePoints)
        {
            Floating = floatingSprite,
            Iddle = iddleSprite,
            Passing = passingSprite,
            passingTop = passingTopSprite,
            passingBottom = passingBottomSprite,
            dead = deadSprite,
            glow = specialGlowSprite
        };
    }

    private void Start()
    {
        EventsManager.Listener<OnPlayerCollideWithSpike>(AddOrRemove.Add, OnPlayerCollideWithSpike);
        EventsManager.Listener<OnPlayerCollideWithWall>(AddOrRemove.Add, OnPlayerCollideWithWall);

        // These callbacks clear the flags that the passing queue and the death wait poll.
        PlayerSprites.Passing.AnimationCompleted = OnPassingAnimationComplete;
        PlayerSprites.passingTop.AnimationCompleted = OnPassingAnimationComplete;
        PlayerSprites.passingBottom.AnimationCompleted = OnPassingAnimationComplete;
        PlayerSprites.dead.AnimationCompleted = OnDeadAnimationComplete;
    }

    private void FixedUpdate()
    {
        // No life left: stop and call HandlePlayerDeath every tick; the Dead guard makes calls
        // after the first do nothing.
        if (currentLifePoints <= 0)
        {
            characterController.Rigidbody.velocity = Vector3.zero;
            HandlePlayerDeath();
            return;
        }

        if (!canMove || resting)
        {
            characterController.Rigidbody.velocity = Vector3.zero;
            return;
        }

        // In the special room the prompt is always shown and the wall timer is not used.
        if (insideSpecialRoom)
        {
            pressToRestSprite.gameObject.SetActive(true);
            if (Mathf.Abs(Input.GetAxis("Submit")) > 0)
            {
                Rest();
                return;
            }
        }
        else
        {
            // Counts only while inside a wall and almost still (squared speed below Misc.Delta).
            countingTimeInsideWall = InsideWallConfirmationPoints.IsThePlayerInside && characterController.Rigidbody.velocity.sqrMagnitude < Misc.Delta;

            if (countingTimeInsideWall)
            {
                timeInsideTheWall += Time.deltaTime;
                // With thresholds 2 and 4, at 2.5 s the prompt shows and Submit rests normally;
                // past 4 s the rest is forced and the game over type becomes Indecise.
                var show = timeInsideTheWall > timeIdleInsideWallUntilRest;
                var rest = timeInsideTheWall > timeIdleInsideWallUntilForcedRest;

                pressToRestSprite.gameObject.SetActive(show);
                if (show && !rest)
                {
                    if (Mathf.Abs(Input.GetAxis("Submit")) > 0)
                    {
                        Rest();
                        return;
                    }
                }
                else if (rest)
                {
                    Rest(true);
                    return;
                }

            }
            else
            {
                // Moving or leaving the wall resets the timer, so the idle time must be
                // continuous.
                timeInsideTheWall = 0;
                pressToRestSprite.gameObject.SetActive(false);
            }
        }

        // Full stick deflection with a run speed of 12 gives a target of 12 units per second.
        var targetSpeedX = Input.GetAxis("Horizontal") * horizontalRunSpeed;
        var targetSpeedY = Input.GetAxis("Vertical") * VerticalRunSpeed;

        // speed
        currentSpeed.x = IncrementTowards(currentSpeed.x, targetSpeedX, acceleration);
        currentSpeed.y = IncrementTowards(currentSpeed.y, targetSpeedY, acceleration);

        // slow factor. Changes when passing through a wall
        currentSpeed = currentSlowDownFactor * currentSpeed;


        // Flooring is used only for facing. FloorToInt(-0.3) is -1, so a small leftward speed
        // flips the body, while +0.3 floors to 0 and does not.
        amountToMove.x = Mathf.FloorToInt(currentSpeed.x);
        amountToMove.y = Mathf.FloorToInt(currentSpeed.y);

        SetFacingDirection(Body, amountToMove);
        characterController.Move(currentSpeed * Time.deltaTime);


        // Sprite choice runs after the move so it sees this tick's speed and penetration state.
        HandleFloatingSpriteTransition();
        HandlePassingSpriteTransition();

        if (!InsideWallConfirmationPoints.IsThePlayerPenetratingTheWall)
        {
            // While cooling down this returns from the whole method, which also skips re-enabling
            // the wall collider below for that tick.
            if (randomTileTransformationCoolingDown) return;
            randomTileTransformationCoolingDown = true;
            randomTile.gameObject.SetActive(InsideWallConfirmationPoints.IsThePlayerInside);
            TaskManager.WaitFor(randomTileTransformationCooldown).Then(() => randomTileTransformationCoolingDown = false);
        }


        if (!InsideWallConfirmationPoints.IsThePlayerInside && !InsideWallConfirmationPoints.IsThePlayerPenetratingTheWall)
        {
            nonTriggerWallCollider.enabled = true;
        }
    }


    /// <summary>
    /// The first call wins; later calls return until ResetPlayer clears resting.
    /// </summary>
    public void Rest(bool forced = false)
    {
        if (resting) return;

        pressToRestSprite.gameObject.SetActive(false);
        resting = true;

        // put all sprites in white, removing transparency, to enable the halo phantom sprite to look good
        PlayerSprites.ResetAlpha();
        PlayerSprites.SetWhite();
        haloSprite.gameObject.SetActive(true);

        if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("RESTING. Forced? " + forced);

        FlowManager.GameOverType gameOverType;

        if (insideSpecialRoom)
        {
            MasterAudio.PlaySoundAndForget("fx_player_tileplaced");
            TaskManager.WaitFor(0.2f).Then(() => MasterAudio.PlaySoundAndForget("fx_player_ascension"));
            gameOverType = FlowManager.GameOverType.Special;
        }
        else
        {
            MasterAudio.PlaySoundAndForget("fx_player_tileplaced");
            TaskManager.WaitFor(0.2f).Then(() => MasterAudio.PlaySoundAndForget("fx_player_ascension"));

            // A forced rest gives Indecise; a chosen one gives Normal.
            gameOverType = forced ? FlowManager.GameOverType.Indecise : FlowManager.GameOverType.Normal;
        }

        // After the pause and the halo animation, the halo is hidden and HandlePlayerDeath runs
        // with the chosen type. That type is not Death, so no death animation plays and GameOver
        // follows after one more pause.
        TaskManager.WaitFor(dramaticWaitAfterDeath)
            .ThenWaitUntil(x => !haloSprite.Playing, 2f, "fuck")
            .Then(() =>  haloSprite.gameObject.SetActive(false))
            .Then(() => HandlePlayerDeath(gameOverType));
    }

    public void ResetLife()
    {
        currentLifePoints = initialLifePoints;
        PlayerSprites.ResetAlpha();
    }

    private void OnPlayerCollideWithSpike(OnPlayerCollideWithSpike e)
    {
        HandlePlayerHurt();
    }

    /// <summary>
    /// Only TriggerStay events keep a side; any other wall event clears it to None, which selects
    /// the side passing sprite.
    /// </summary>
    private void OnPlayerCollideWithWall(OnPlayerCollideWithWall e)
    {
        if (e.TriggerStay) wallTouchSide = e.Side;
        else wallTouchSide = Side.None;
    }

    private void HandlePlayerHurt()
    {
        var currentSprite = PlayerSprites.Active();
        // A hit with no active sprite is ignored entirely, with no damage.
        if (!currentSprite)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("No sprite active. Returning...");
            return;
        }

        // Built once per life: take one point, wait 0.3 s plus hurtCoolDown, clear hurting, whiten
        // the sprites, then end the game if life has run out.
        if (hurtTaskQueue == null)
        {
            hurtTaskQueue = new TaskQueue(QueueTypes.Reusable);
            hurtTaskQueue = hurtTaskQueue
                .Run(() => { currentLifePoints--; })
                .WaitFor(0.3f)
                .ThenWaitFor(hurtCoolDown)
                .Then(() => hurting = false)
                .Then(() => PlayerSprites.SetWhite())
                .Then(() =>
                {
                    if (currentLifePoints <= 0)
                    {
                        HandlePlayerDeath(FlowManager.GameOverType.Death);
                    }
                });

            TaskManager.AddQueue(hurtTaskQueue);
        }


        // Hits during the hurt window are ignored, so one spike contact costs a single point per
        // window.
        if (!hurting)
        {
            MasterAudio.PlaySoundAndForget("fx_player_spikehit");
            hurting = true;
            if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("HURT!");
            PlayerSprites.MakeMoreTransparent();
            // Hurt tint on the visible sprite, with its alpha scaled by the new, lower Alpha.
            currentSprite.Sprite.color = new Color(hurtColor.r, hurtColor.g, hurtColor.b, hurtColor.a * PlayerSprites.Alpha);
            StartCoroutine(BlinkSprite(currentSprite, hurtBlinkDuration, hurtBlinkRate));

            // Each new hit runs the queue again from the life decrement.
            hurtTaskQueue.Restart();
        }
    }

    /// <summary>
    /// The loop runs about duration/blinkTime times: the defaults 0.8 and 0.1 advance i by 0.125,
    /// which gives about eight toggles 0.1 s apart.
    /// </summary>
    private System.Collections.IEnumerator BlinkSprite(tk2dSpriteAnimator sprite, float duration = 0.8f, float blinkTime = 0.1f)
    {
        for (float i = 0; i < 1; i += blinkTime * (1 / duration))
        {
            // A sprite above the base alpha is halved, otherwise doubled. With base 0.6 it
            // switches between 0.3 and 1.2; at base 0 both stay 0.
            var isTheSpriteClear = sprite.Sprite.color.a > PlayerSprites.Alpha;

            var newAlpha = isTheSpriteClear ? 0.5f * PlayerSprites.Alpha : 2f * PlayerSprites.Alpha;
            SetSpriteAlphaTo(sprite, newAlpha);

            yield return new WaitForSeconds(blinkTime);
        }

        // Ends at the base alpha whatever the last toggle was.
        SetSpriteAlphaTo(sprite, PlayerSprites.Alpha);

        yield return null;
    }

    void SetSpriteAlphaTo(tk2dSpriteAnimator sprite, float alpha)
    {
        sprite.Sprite.color = new Color(sprite.Sprite.color.r, sprite.Sprite.color.g, sprite.Sprite.color.b, alpha);
    }

    public void HandlePlayerDeath(FlowManager.GameOverType gameOverType = FlowManager.GameOverType.Death)
    {
        // Guards against a second call, including the per-tick calls from FixedUpdate.
        if (deadAnimationPlaying || Dead) return;

        //kill off any queues

        // passing
        if (PassingSpriteTransitionQueue != null)
        {
            // Stopped and set to null so that the next life builds fresh queues.
            PassingSpriteTransitionQueue.Stop();
            PassingSpriteTransitionQueue = null;
        }

        // flashing
        if (flashingHurtColorQueue != null)
        {
            flashingHurtColorQueue.Stop();
            flashingHurtColorQueue = null;
        }

        // life go down
        if (hurtTaskQueue != null)
        {
            hurtTaskQueue.Stop();
            hurtTaskQueue = null;
        }

        // stop background music when killed by spikes
        if (gameOverType == FlowManager.GameOverType.Death)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("DEAD BY SPIKES");
            MasterAudio.PlaySoundAndForget("fx_player_deathanimation");
            MasterAudio.StopAllOfSound("BG_BelteRia");
        }

        canMove = false;
        Dead = true;

        if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("DEAD");

        PlayerSprites.ResetAlpha();
        PlayerSprites.SetWhite();

        MasterAudio.StopAllOfSound("fx_player_nearspecialtile");
        pressToRestSprite.gameObject.SetActive(false);

        // Stored so ResetPlayer can work out how far to move the root.
        playerPositionOnDeath = transform.position;

        // Only Death plays the death clip. For other types deadAnimationPlaying stays false, so
        // the wait below passes at once.
        if (gameOverType == FlowManager.GameOverType.Death)
        {
            deadAnimationPlaying = true;
            SetOnlyThisSpriteActive(PlayerSprites.dead);
            PlayerSprites.dead.Play();
        }

        // None ends play without ever calling GameOver.
        if (gameOverType != FlowManager.GameOverType.None)
        {
            // i need to do this to fix bugs with tasks. if i dont waitfor some seconds after the playing is done, the startool is in the middle of the animation that must be reset. DONT REMOVE
            TaskManager.WaitUntil(x => !deadAnimationPlaying)
                .ThenWaitFor(dramaticWaitAfterDeath)
                .Then(() =>
                {
                    if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("FINISHED!!!");
                })
                .Then(() => { flowManager.GameOver(gameOverType); });
        }
    }


    public void ResetPlayer()
    {
        SetOnlyThisSpriteActive(PlayerSprites.Iddle);
        randomTile.gameObject.SetActive(false);

        timeInsideTheWall = 0f;

        deadAnimationPlaying = false;
        passingAnimationPlaying = false;
        Dead = false;
        hurting = false;
        resting = false;
        insideSpecialRoom = false;
        iddle = true;

        PlayerSprites.ResetAlpha();
        PlayerSprites.SetWhite();

        // Example: started at (0,0) and died at (10,3), so the root moves by (-10,-3) and this
        // transform returns to its start.
        var deltaPosition = initialPlayerPosition - playerPositionOnDeath;

        playerRoot.transform.position += deltaPosition;
        // Read back after the move, and playerPositionOnDeath is set equal to it, so a reset with
        // no death in between moves nothing.
        initialPlayerPosition = transform.position;
        playerPositionOnDeath = initialPlayerPosition;
        canMove = true;
        currentLifePoints = initialLifePoints;
    }


    /// <summary>
    /// When the player is penetrating a wall, we should play the passing animation
    /// </summary>
    private void HandlePassingSpriteTransition()
    {
        // Stored for HandleFloatingSpriteTransition, which waits on it.
        penetratingAWall = InsideWallConfirmationPoints.IsThePlayerPenetratingTheWall;

        if (!penetratingAWall) return;

        // Ends a pass: full speed again, and passing false allows the queue to be restarted.
        var stop = new Action(() =>
        {
            currentSlowDownFactor = 1f;
            passing = false;
            if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("FINISHED PASSING");
        });

        // Order of the queue: slow down and play the passing clip for the touched side, wait for
        // its completion callback, wait a little longer, drop the solid collider so the body can
        // enter, wait until penetration ends, then stop.
        if (PassingSpriteTransitionQueue == null)
        {
            PassingSpriteTransitionQueue = new TaskQueue(QueueTypes.Reusable);
            PassingSpriteTransitionQueue = PassingSpriteTransitionQueue
                .Run(() =>
                {
                    passing = true;
                    currentSlowDownFactor = wallSlowDownFactor;
                    if (GlobalDebugSwitches.DebugInfoEnabled) UnityEngine.Debug.Log("PASSING");

                    tk2dSpriteAnimator passingSprite;
                    if (wallTouchSide == Side.Bottom) passingSprite = PlayerSprites.passingBottom;
                    else if (wallTouchSide == Side.Top) passingSprite = PlayerSprites.passingTop;
                    else passingSprite = PlayerSprites.Passing;

                    SetOnlyThisSpriteActive(passingSprite);
                    passingAnimationPlaying = true;
                    passingSprite.Play();
                })
                .WaitUntil(x => !passingAnimationPlaying, 1f, "timeout waiting for the Passing animation to complete")
                .ThenWaitFor(wallPenetrationDelayAfterAnimation)
                .Then(() => nonTriggerWallCollider.enabled = false)
                .ThenWaitUntil(x => !InsideWallConfirmationPoints.IsThePlayerPenetratingTheWall)
                .Then(stop);
            TaskManager.AddQueue(PassingSpriteTransitionQueue);
        }

        // Restarts only when not already passing and the tile is hidden, so each entry into a wall
        // starts one run.
        if (!randomTile.isActiveAndEnabled && !passing) PassingSpriteTransitionQueue.Restart();
    }

    /// <summary>
    /// Transition between sprites when the player stops passing and movement is stopped, or the other way
    /// </summary>
    private void HandleFloatingSpriteTransition()
    {
        // Each call adds a new pending task that fires once passing, penetration and hurting are
        // all false. It shows the floating sprite when moving, otherwise the idle sprite, or the
        // glow sprite inside a special zone.
        TaskManager.WaitUntil(x => !passing && !penetratingAWall && !hurting).Then(() =>
        {
            var iddleSprite = ExtraCollider.IsInsideSpecialZone ? PlayerSprites.glow : PlayerSprites.Iddle;
            var target = currentSpeed.sqrMagnitude > Misc.Delta ? floatingSprite : iddleSprite;

            SetOnlyThisSpriteActive(target);
        });
    }

    private void OnPassingAnimationComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        passingAnimationPlaying = false;
    }

    private void OnDeadAnimationComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        deadAnimationPlaying = false;
    }

    /// <summary>
    /// A sprite not in All, or null, hides every sprite in All.
    /// </summary>
    public void SetOnlyThisSpriteActive(tk2dSpriteAnimator sprite)
    {
        // also store previous active sprite

        foreach (var tk2DSpriteAnimator in PlayerSprites.All)
        {
            // If several were active, the last one in All order is kept.
            if (tk2DSpriteAnimator.isActiveAndEnabled)
            {
                PlayerSprites.PreviousSprite = tk2DSpriteAnimator;
            }

            tk2DSpriteAnimator.gameObject.SetActive(tk2DSpriteAnimator == sprite);
        }
    }

    private void SetFacingDirection(Transform body, Vector2 direction)
    {
        // Don't change direction if movement is stopped
        if (Mathf.Abs(direction.x) > 0.0f)
        {
            // Flip horizontally based on movement
            body.localScale = new Vector3(Mathf.Sign(direction.x) * Mathf.Abs(body.localScale.x), body.localScale.y,
                body.localScale.z);
        }
    }

    private float IncrementTowards(float n, float target, float a)
    {
        // Example: n=0, target 12, a=30, 0.02 s step gives 0.6. From 11.8 the step lands on 12.4,
        // the sign of the gap flips, and 12 is returned, so speed never overshoots.
        if (Math.Abs(n - target) < Misc.Delta) return n;

        var dir = Mathf.Sign(target - n);
        n += a * Time.deltaTime * dir;
        return Math.Abs(dir - Mathf.Sign(target - n)) > Misc.Delta ? target : n;
    }
}
