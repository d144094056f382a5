/*
 * Shows an animated loading screen while the next scene loads additively. Start marks GameManager
 * as loading and starts coLoadLevel. coLoadLevel loads NextSceneToLoad, waits four more seconds,
 * then sets _isLoaded and clears IsLoading. Update sees _isLoaded and destroys the screen's
 * GameObject. Until then, Update cycles through the frames list at 15 per second and OnGUI draws
 * them unless Hide is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public List<Texture2D> frames;

    public Texture LoadingBackground;

    public Texture LoadingTexture;

    public Texture[] LoadingText;

    private int FPS = 15;

    private int frameCounter;

    public bool Hide;

    public bool _isLoaded;

    private float timeBetweenFrames;

    public GUISkin Skin;

    #region Unity

    private void Start()
    {
        MenuManager.Instance.MessageDisplayed = false;

        GameManager.Instance.IsPaused = false;
        GameManager.Instance.IsLoading = true;

        Resources.UnloadUnusedAssets();
        StartCoroutine(coLoadLevel());

        // Advertising
        if (GameManager.Instance.IsDemo && ASE_Tools.Available)
            GameManager.Instance.TallariaSDK.DisplayAds();
    }

    private IEnumerator coLoadLevel()
    {
        // Waiting for the end of the first frame lets the loading screen draw before loading
        // starts.
        yield return new WaitForEndOfFrame();
        // An empty scene name skips the load but still waits the four seconds.
        if (GameManager.Instance.NextSceneToLoad != string.Empty)
        {
            // Additive loading keeps the objects already in the scene, including this screen,
            // alive while the new scene comes in.
            AsyncOperation async = Application.LoadLevelAdditiveAsync(GameManager.Instance.NextSceneToLoad);
            yield return async;
        }

        yield return new WaitForSeconds(4);
        GameManager.Instance.NextSceneToLoad = string.Empty;
        
        _isLoaded = true;
        // Clearing IsLoading lets AdvertisingMenu show interstitials again.
        GameManager.Instance.IsLoading = false;
    }

    private void Update()
    {
        if (_isLoaded)
        {
            // Closes the ads that Start opened in demo builds.
            if (GameManager.Instance.IsDemo)
                GameManager.Instance.TallariaSDK.CloseAds();

            if (GameManager.Instance.CurrentPlayer != null && GameManager.Instance.CurrentPlayer.PlayStartAnim)
                GameManager.Instance.CurrentPlayer.launchCameraAnim();

            Destroy(this);
            Destroy(this.gameObject);
        }
        else
        {
            timeBetweenFrames += Time.deltaTime;

            // At 15 FPS each frame lasts about 0.067 s. The timer goes back to 0 instead of
            // subtracting the frame time, and the counter wraps to 0 at frames.Count.
            if (timeBetweenFrames > 1.0f / FPS)
            {
                frameCounter++;
                if (frameCounter >= frames.Count)
                    frameCounter = 0;

                LoadingTexture = frames[frameCounter];

                timeBetweenFrames = 0;
            }
        }
    }

    private void OnGUI()
    {
        if (!Hide)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LoadingBackground);

            float coef = 3 / 4.0f;
            // The animation box is 60% of screen height wide with a 4:3 ratio, centered. On a
            // 1080-high screen it is 648x486 at y 297, with the localized text strip 432x108 just
            // below it at y 783.
            Vector2 animSize = new Vector2(Screen.height * 0.6f, Screen.height * 0.6f * coef);
            Vector2 vDebut = new Vector2((Screen.width - animSize.x) / 2.0f, (Screen.height - animSize.y) / 2.0f);

            Rect rAnim = new Rect(vDebut.x, vDebut.y, animSize.x, animSize.y);
            GUI.DrawTexture(rAnim, LoadingTexture);
            // LoadingText is indexed by the number of the current language, so it needs one
            // texture per language in that order.
            GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.height * 0.2f, vDebut.y + animSize.y, Screen.height * 0.4f, Screen.height * 0.1f), LoadingText[(int)LocalizationManager.Instance.CurrentLanguage]);
        }
    }

    #endregion Unity
}
