/*
 * Scrolls a credits image inside a framed panel; the main menu adds this as a component. Update
 * moves the scroll offset forward, and OnGUI draws the panel and sets _end once the image has
 * scrolled out. The next Update then destroys the component. The close button destroys it at once.
 */
using UnityEngine;

public class CreditsMenu : MonoBehaviour
{
    private Texture _backgroundTexture;
    private GUISkin _skin;
    private Texture _creditsBackgroundTexture;
    private Texture _creditsTexture;
    private CommonAssets _commonAssets;

    private float _offset = 0.0f;
    private float _scrollingSpeed = 30.0f;

    private bool _end = false;

    GUIStyle _HayButton;

    #region Unity

    private void Start()
    {
        _backgroundTexture = MenuManager.Instance.MenuAssets.BackgroundTexture;

        _commonAssets = GameManager.Instance.CommonAssets;

        _skin = _commonAssets.CommonMenuSkin;

        _creditsBackgroundTexture = MenuManager.Instance.MenuAssets.OptionsBackgroundTexture;
        _creditsTexture = _commonAssets.Credits;

        // With no current player, the close button uses the "Dry" season style.
        string season = "Dry";
        if (GameManager.Instance.CurrentPlayer != null)
            season = GameManager.Instance.CurrentPlayer.CurrentSeason.ToString();

        _HayButton = LocalizationManager.Instance.AdaptFont(GameManager.Instance.CommonAssets.CommonMenuSkin.GetStyle("HayButton" + season), Screen.height / 20);
    }

    private void Update()
    {
        float speedMod = 1;

        if (Input.GetMouseButton(0))
            speedMod = 3;

        // Scrolls at 30 pixels per second, tripled to 90 while the left mouse button is held.
        _offset += _scrollingSpeed * speedMod * Time.deltaTime;

        if (_end)
            Destroy(this);
    }

    private void OnGUI()
    {
        GUI.skin = _skin;

        const float r_width = 1283;
        const float r_height = 926;

        // The panel is 67% of screen height with a 1283:926 aspect ratio, capped at 1000 wide. On
        // a 1080-high screen this gives height 723 and width 1001, so the cap sets width 1000 and
        // height 721.
        int height = Screen.height * 67 / 100;
        int width = height * (int)r_width / (int)r_height;

        if (width > 1000)
        {
            width = 1000;
            height = width * (int)r_height / (int)r_width;
        }

        float SizeButton = width * 18 / 100;
        
        // Caractéristiques du background général
        Rect position0 = new Rect((Screen.width - width * 7.25f / 6.0f) / 2, (Screen.height - height * 7 / 6) / 2, width * 7 / 6, height * 7 / 6);
        GUI.DrawTexture(position0, _backgroundTexture);

        // Position de la carte Galileo.
        int width_galileo = width * 92 / 100;
        int height_galileo = height * 77 / 100;

        // Caractéristique de la carte Galileo
        Rect position = new Rect((Screen.width - width_galileo * 1.05f) / 2, (Screen.height - height_galileo) / 2, width_galileo, height_galileo);
        GUI.DrawTexture(new Rect(position.x, position.y, width_galileo, height_galileo * 1.006f), _creditsBackgroundTexture);
        // Appel du scrolling, utilisation du fonction boite, permet de limiter le scrolling entre les bords de la boite.
        GUI.BeginGroup(position);
        
        int ratio = 3;

        // The credits texture is drawn three panel widths tall and moved up by _offset, so it
        // scrolls upward as _offset grows.
        GUI.DrawTexture(new Rect(0, -_offset, width_galileo, width_galileo * ratio), _creditsTexture);

        // Ends once _offset is greater than the full texture height, that is, once its last row
        // has left the top of the panel.
        if (_offset > width_galileo * ratio)
            _end = true;

        GUI.EndGroup();

        // Position du bouton pour quitter le scrolling
        if (GUI.Button(new Rect(Screen.width * 1 / 2 - SizeButton*0.5f, position.y + height * 0.75f, SizeButton, SizeButton), string.Empty, _HayButton))
        {
            MenuManager.Instance.ClicButton();
            Destroy(this);
        }

        // The cross icon is drawn after the unlabelled button, on the same square, so it appears
        // on top of the button face.
        GUI.DrawTexture(new Rect(Screen.width * 1 / 2 - SizeButton * 0.5f, position.y + height * 0.75f, SizeButton, SizeButton), GameManager.Instance.CommonAssets.CrossIcon);



        // Textes de la scène Crédits ajouté classiquement en image.
    }
    #endregion Unity
}
