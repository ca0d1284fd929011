/*
 * Drives the flow between screens. On start it shows the configured screen, and for PreGame it
 * moves on to the Menu after a delay. NewGame resets the player, reactivates powerups and shows
 * the Game screen. GameOver picks a quote and a color scheme for the game-over screen. A
 * transparent cover blocks input during transitions, and the coolingDown and gameOver flags stop
 * repeated calls from restarting or ending a game twice.
 */
using Assets.Scripts.System.Constants;
using DarkTonic.MasterAudio;
using System;
using UnityEngine;
using System.Managers;
using System.Managers.TaskManager;
using Action = System.Action;

public class FlowManager : MonoBehaviour
{
    private ScreensManager screensManager;
    private bool coolingDown;
    [SerializeField] private TextMesh gameOverText;
    /// <summary>
    /// obj que será transparente e cobrirá a tela para evitar haver uma troca de cenas durante o processamento de qualquer outra ação no jogo.
    /// </summary>
    [SerializeField] private GameObject cover;
    [SerializeField] private GameScreen gameOverScreen;

    public ScreensManager.ScreenType initialScreen;

    /// <summary>
    /// Seconds NewGame waits before lifting the cover and accepting another call; it is not
    /// serialized, so it is set only here.
    /// </summary>
    private float coolDownTime = 0.5f;
    [SerializeField] private float newGameCoverDelay = 0.8f;
    [SerializeField] private float preGameTransitionDelay = 2f;

    [SerializeField] private Color green = new Color(0.396f, 0.643f, 0.607f, 1f);
    [SerializeField] private Color purple = new Color(0.356f, 0.192f, 0.356f);
    [SerializeField] private Color gray = new Color(0.647f, 0.647f, 0.647f, 1f);
    [SerializeField] private Color gray2 = new Color(204f / 255f, 204 / 255f, 204 / 255f);

    private Player player;
    private TextMananger textMananger;
    private bool gameOver;
    private bool BGMStillPlaying;

    public enum GameOverType
    {
        Death,
        Normal,
        Indecise,
        Special,
        None
    }
    
    private void Start()
    {
        // Screens, player and text manager are looked up once here, so NewGame and GameOver need
        // Start to have run first.
        screensManager = FindObjectOfType<ScreensManager>();
        screensManager.ActivateScreen(initialScreen, false);

        player = FindObjectOfType<Player>();
        textMananger = GetComponent<TextMananger>();

        if (initialScreen == ScreensManager.ScreenType.PreGame)
        {
            // After preGameTransitionDelay seconds (2 by default) the Menu replaces the PreGame
            // screen, and only then does the background music start.
            TaskManager.WaitFor(preGameTransitionDelay)
                .Then(() => screensManager.ActivateScreen(ScreensManager.ScreenType.Menu, false))
                .Then(() => MasterAudio.PlaySoundAndForget("BG_BelteRia"));
        }
    }

    public void NewGame()
    {
        // gameOver is cleared before the cooldown check, so even a call that returns early re-arms
        // GameOver.
        gameOver = false;

        if (coolingDown)
        {
            if (GlobalDebugSwitches.DebugInfoEnabled) Debug.Log("NEW GAME is cooling down");
            return;
        }

        // If the cover is not already up, it is shown and hidden again after newGameCoverDelay
        // seconds. It is raised again below with its own coolDownTime timer, so whichever timer
        // fires first hides it; with the defaults of 0.8 and 0.5, the 0.5 s timer does.
        if (!cover.activeInHierarchy)
        {
            cover.SetActive(true);
            TaskManager.WaitFor(newGameCoverDelay)
                .Then(() => cover.SetActive(false));
        }

        player.ResetPlayer();

        coolingDown = true;

        if (GlobalDebugSwitches.DebugInfoEnabled) Debug.Log("NEW GAME");

        MasterAudio.PlaySoundAndForget("BG_BelteRia");

        Powerup[] powerups = FindObjectsOfType<Powerup>();
        foreach (Powerup powerup in powerups)
        {
            powerup.gameObject.SetActive(true);
        }

        screensManager.ActivateScreen(ScreensManager.ScreenType.Game, true);
        cover.SetActive(true);

        // The cooldown ends coolDownTime seconds after the call; until then, further NewGame and
        // Retry calls return early.
        TaskManager.WaitFor(coolDownTime)
            .Then(() => cover.SetActive(false))
            .Then(() => coolingDown = false);
    }
    
    public void Retry()
    {
        if (GlobalDebugSwitches.DebugInfoEnabled) Debug.Log("RETRY");
        NewGame();
    }

    public void GameOver(GameOverType gameOverType = GameOverType.Death)
    {
        // Only the first call after a NewGame does anything; later calls are ignored until NewGame
        // clears the flag.
        if (gameOver) return;
        gameOver = true;

        if(GlobalDebugSwitches.DebugInfoEnabled) Debug.Log("GAMEOVER");

        gameOverText.text = textMananger.GetGameOverQuoteForThisType(gameOverType);
        
        // Each ending type sets the background, highlight and text colors of the game-over screen;
        // None matches no case and keeps whatever colors the screen already had.
        switch (gameOverType)
        {
            case GameOverType.Death:
                BGMStillPlaying = false;
                gameOverScreen.bg.color = Color.black;
                gameOverScreen.SelectedItemColor = green;
                gameOverScreen.TextColor = Color.white;
                break;
            case GameOverType.Normal:
                BGMStillPlaying = true;
                gameOverScreen.bg.color = green;
                gameOverScreen.SelectedItemColor = purple;
                gameOverScreen.TextColor = Color.white;
                break;
            case GameOverType.Indecise:
                BGMStillPlaying = true;
                gameOverScreen.bg.color = Color.black;
                gameOverScreen.SelectedItemColor = green;
                gameOverScreen.TextColor = Color.white;
                break;
            case GameOverType.Special:
                BGMStillPlaying = true;
                gameOverScreen.bg.color = gray2;
                gameOverScreen.SelectedItemColor = green;
                gameOverScreen.TextColor = gray;
                break;
            default: break;
        }

        screensManager.ActivateScreen(ScreensManager.ScreenType.GameOver, true);
    }
}
