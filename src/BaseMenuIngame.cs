/*
 * Base for in-game popup menus. Init must run first: it takes the current player's IngameAssets
 * and uses its first IngameMenuBack texture as the background. _displayBackground then draws that
 * texture centered horizontally, with its top at 20% of screen height.
 */
using System;
using UnityEngine;

public class BaseMenuIngame : MonoBehaviour
{
    #region Fields

    protected IngameAssets _ingameAssets;
    protected GUISkin _skin;
    protected Texture _backgroundTexture;

    #endregion Fields

    #region Methods

    #region Protected Methods

    protected void _displayBackground(int width, int height)
    {
        Rect position = new Rect((Screen.width - width) / 2, Screen.height * 0.2f, width, height);
        GUI.DrawTexture(position, _backgroundTexture);
    }

    protected void _checkOutsideClick(Event e, Rect rect)
    {
        // A mouse press outside rect closes the current menu through the player's bottom bar. The
        // rect must be in the same GUI coordinates as the event, so it is relative to any group
        // that is open.
        if (e.type == EventType.MouseDown)
        {
            if (!rect.Contains(e.mousePosition))
            {
                GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
            }
        }
    }

    #endregion Protected Methods

    #endregion Methods

    public void Init()
    {
        _ingameAssets = GameManager.Instance.CurrentPlayer.IngameAssets;
        _backgroundTexture = _ingameAssets.IngameMenuBack[0];
    }

    #region Unity
    private void Update()
    {
    }


    #endregion Unity
}
