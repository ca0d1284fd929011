using UnityEngine;

/// <summary>
/// Holds the quote shown on the game over screen for each ending.
/// </summary>
public class TextMananger : MonoBehaviour
{
    [SerializeField] private string deathQuote = "The spikes got you.";
    [SerializeField] private string normalQuote = "You rest inside the wall, at last.";
    [SerializeField] private string indeciseQuote = "You could not decide, so the wall decided for you.";
    [SerializeField] private string specialQuote = "You found the special place to rest.";

    public string GetGameOverQuoteForThisType(FlowManager.GameOverType gameOverType)
    {
        switch (gameOverType)
        {
            case FlowManager.GameOverType.Death: return deathQuote;
            case FlowManager.GameOverType.Normal: return normalQuote;
            case FlowManager.GameOverType.Indecise: return indeciseQuote;
            case FlowManager.GameOverType.Special: return specialQuote;
            default: return string.Empty;
        }
    }
}
