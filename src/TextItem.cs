/*
 * Menu entry on a TextMesh. Update shows a "> " marker while the item is selectable and selected.
 * RunActionIfActive performs its Action through the ScreensManager or FlowManager found in Awake.
 */
using UnityEngine;

public class TextItem : MonoBehaviour {
    public enum TextItemActions {
        BackToMainMenu,
        Again,
        NewGame,
        gotoAbout
    }

    public bool defaultSelection;
    public bool selectable;
    public bool actionable;
    public bool selected;
    private ScreensManager screensManager;
    private FlowManager flowManager;
    [HideInInspector]
    public TextMesh text;

    public TextItemActions Action;

    private void Awake() {
        text = GetComponent<TextMesh>();
        screensManager = FindObjectOfType<ScreensManager>();
        flowManager = FindObjectOfType<FlowManager>();

        selected = defaultSelection;
    }

    private void Update() {
        if (text == null)
            return;
        if (selectable && selected) {
            // The marker is added only if the text has no '>' at all, so text that already holds
            // one, such as a rich-text tag, gets no marker. A selected but unselectable item is
            // left unchanged.
            if (!text.text.Contains(">"))
                text.text = "> " + text.text;
        } else if (!selected) {
            // Removes every "> " in the text, not just the leading marker.
            text.text = text.text.Replace("> ", string.Empty);
        }
    }

    public void RunActionIfActive() {
        if (!actionable || !selected)
            return;
        switch (Action) {
            case TextItemActions.BackToMainMenu:
                screensManager.ActivateScreen(ScreensManager.ScreenType.Menu);
                break;
            case TextItemActions.Again:
                flowManager.Retry();
                break;
            case TextItemActions.NewGame:
                flowManager.NewGame();
                break;
            case TextItemActions.gotoAbout:
                screensManager.ActivateScreen(ScreensManager.ScreenType.About);
                break;
        }
    }
}
