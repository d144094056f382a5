/*
 * Base for menus: a subclass sets _backgroundTexture and _skin, and _displayBackground then fills
 * the screen height with that texture, keeping its aspect ratio and centering it.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour
{
    protected Texture _backgroundTexture;
    protected GUISkin _skin;

    #region Protected Methods

    protected void _displayBackground()
    {
        // Multiplying before the integer division limits rounding. A 2048x1024 texture on a
        // 1920x1080 screen gets width 2160 at x = -120, so it is cropped evenly on both sides.
        int width = Screen.height * _backgroundTexture.width / _backgroundTexture.height;
        Rect position = new Rect((Screen.width - width) / 2, 0, width, Screen.height);

        GUI.DrawTexture(position, _backgroundTexture);
    }

    #endregion Protected Methods

    #region Unity

    private void Start()
    {
    }

    private void Update()
    {
    }

    #endregion Unity
}
