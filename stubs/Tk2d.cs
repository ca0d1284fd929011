// Stand-in for the 2D Toolkit plug-in (tk2d): sprites that keep a colour and a sprite id, a
// camera with its native resolution, and an animator that plays a clip for the clip's length.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public int spriteId;

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
    public Color color = Color.white;
}

public class tk2dCamera : MonoBehaviour
{
    public Vector2 NativeResolution = new Vector2(960, 640);
}

public class tk2dSpriteAnimationClip
{
    public string name;
    public float length = 0.5f;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip();
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    private float timeLeft;

    public bool Playing { get; private set; }

    public tk2dBaseSprite Sprite => GetComponent<tk2dBaseSprite>();

    public void Play()
    {
        Playing = true;
        timeLeft = DefaultClip.length;
    }

    private void Update()
    {
        if (!Playing) return;
        timeLeft -= Time.deltaTime;
        if (timeLeft > 1e-5f) return;
        Playing = false;
        AnimationCompleted?.Invoke(this, DefaultClip);
    }
}
