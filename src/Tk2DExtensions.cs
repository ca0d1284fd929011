/*
 * Alpha setters for tk2d sprites and text meshes: each copies the color, changes only its alpha
 * and assigns it back, because Color is a struct.
 */
using UnityEngine;
using Assets.Scripts.System.Constants;

public static class Tk2DExtensions {
    public static void SetAlpha(this tk2dSprite sprite, float value) {
        Color c = sprite.color;
        c.a = value;
        sprite.color = c;
    }

    public static void SetAlpha(this tk2dTextMesh textMesh, float value)
    {
        Color c = textMesh.color;
        c.a = value;
        textMesh.color = c;
    }
}
