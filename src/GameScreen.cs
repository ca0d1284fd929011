/*
 * Handles one UI screen. It recenters and optionally hides itself on Awake and colors its text
 * items. On the Menu screen it moves a two-item highlight with the vertical axis, and on Submit it
 * runs the actions of the selectable items.
 */
using Assets.Scripts.System.Constants;
using System.Collections.Generic;
using UnityEngine;
using Action = System.Action;
using System.Managers;
using DarkTonic.MasterAudio;

public class GameScreen : MonoBehaviour
{
    [SerializeField] private bool resetPositionOnAwake = true;
    [SerializeField] private bool startDisabled = true;

    public ScreensManager.ScreenType ScreenType;
    private ScreensManager screensManager;
    [SerializeField] private TextItem[] textObjects;
    private List<TextItem> selectableObjects = new List<TextItem>();
    public SpriteRenderer bg;
    [SerializeField] private TextMesh versionText;
    [SerializeField] private Player player;

    public Color SelectedItemColor = Color.red;
    public Color TextColor = Color.white;

    private void Awake()
    {
        if (resetPositionOnAwake)
        {
            // Every screen is placed at its parent's origin, whatever its position in the scene.
            transform.localPosition = Vector3.zero;
        }

        gameObject.SetActive(!startDisabled);
    }

    /// <summary>
    /// A screen disabled in Awake gets its Start from Unity only when it is first activated, so
    /// selectableObjects stays empty until then.
    /// </summary>
    void Start()
    {
        foreach (TextItem t in textObjects)
        {
            if (t.selectable) selectableObjects.Add(t);

            t.text.color = !t.defaultSelection ? TextColor : SelectedItemColor;
        }
        
        screensManager = FindObjectOfType<ScreensManager>();

        if(ScreenType == ScreensManager.ScreenType.About) {
            versionText.text = "v" + System.Constants.Misc.Version;
        }
    }

    void Update()
    {
        // This branch needs at least two selectable items: positive vertical input selects index 0
        // and negative input selects index 1. The hover sound plays on each frame the axis is
        // non-zero.
        if (ScreenType == ScreensManager.ScreenType.Menu)
        {
            if(Input.GetAxis("Vertical") > 0)
            {
                selectableObjects[0].text.color = SelectedItemColor;
                selectableObjects[0].selected = true;
                selectableObjects[1].text.color = TextColor;
                selectableObjects[1].selected = false;
                MasterAudio.PlaySoundAndForget("fx_menu_optionhover");
            }
            else if(Input.GetAxis("Vertical") < 0)
            {
                selectableObjects[1].text.color = SelectedItemColor;
                selectableObjects[1].selected = true;
                selectableObjects[0].text.color = TextColor;
                selectableObjects[0].selected = false;
                MasterAudio.PlaySoundAndForget("fx_menu_optionhover");
            }

        }
        // Fires once per press of Submit, on every selectable item.
        if (Input.GetButtonDown("Submit"))
        {
            // PreGame and Game screens react to Submit silently; every other screen plays the
            // select sound.
            if (ScreenType != ScreensManager.ScreenType.PreGame && ScreenType != ScreensManager.ScreenType.Game)
            {
                MasterAudio.PlaySoundAndForget("fx_menu_optionselect");
            }

            selectableObjects.ForEach(t => t.RunActionIfActive());
        }
    }

    public void Activate(bool activate)
    {
        // The Game screen is never shown or hidden through this method.
        if (ScreenType != ScreensManager.ScreenType.Game) gameObject.SetActive(activate);
    }
}
