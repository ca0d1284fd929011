/*
 * Hides a separate hat sprite while this object is enabled and, when it is disabled, restores the
 * hat to its visibility at Awake, so showing this sprite also hides the hat.
 */
using System.Constants;
using System.Managers.TaskManager;
using UnityEngine;

public class PlayerDeadSprite : MonoBehaviour
{
    [SerializeField] private tk2dSpriteAnimator hatSprite;
    bool hatSpritePreviousState;

    tk2dSpriteAnimator animator;

    void Awake()
    {
        animator = GetComponent<tk2dSpriteAnimator>();
        

        hatSpritePreviousState = hatSprite.isActiveAndEnabled;
    }

    void OnEnable()
    {
        hatSprite.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        hatSprite.gameObject.SetActive(hatSpritePreviousState);
    }
}
