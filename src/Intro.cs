/*
 * Shows a sequence of splash logos while the farm intro scene loads additively, then removes
 * itself. Start marks the intro as playing, initializes GameManager and, in demo builds with a
 * prefab set, spawns a persistent SDK object. One coroutine fades the logos and another loads the
 * level. Update waits until both are done.
 */
using UnityEngine;
using System.Collections;
public class Intro : MonoBehaviour
{
    public Texture[] Logos;
    public Texture WhiteTexture;
    public Texture BlackTexture;
    Texture _currentLogo;
#pragma warning disable 0414
    public GameObject SdkTallariaPrefab;
#pragma warning restore 0414
    bool _isLoaded = false;
    bool _logoFinished = false;
    float _fadeDuration = 1.5f; // in seconds
    /// <summary>
    /// The overlay drawn over the logo takes this value, so 1 hides the logo and 0 shows it fully.
    /// </summary>
    float _alpha = 1.0f; // 0.0 (fully transparent) - 1.0 (fully opaque)
    private void Start()
    {
        GameManager.Instance.IntroPlaying = true;
        if (Logos.Length > 0)
        {
            _currentLogo = Logos[0];
        }

        GameManager.Instance.Init();

        if (SdkTallariaPrefab != null && GameManager.Instance.IsDemo)
        {
            GameObject go = new GameObject();
            go = Instantiate(SdkTallariaPrefab) as GameObject;
            DontDestroyOnLoad(go);
            GameManager.Instance.TallariaSDK = go.GetComponent<TallariaSDKManager>();
            if (GameManager.Instance.CheckForInternetConnection() && ASE_Tools.Available == true)
            {
                ASE_ChartBoost.Init(GameManager.Instance.TallariaSDK.ChartBoostAppID, GameManager.Instance.TallariaSDK.ChartBoostAppSignature);
                ASE_ChartBoost.CacheMoreApps();
            }
        }
        StartCoroutine(coDisplayLogo());
        StartCoroutine(coLoadLevel());
    }

    IEnumerator coLoadLevel()
    {
        // The load waits for the end of the first frame, and _isLoaded is set as soon as the load
        // call returns.
        yield return new WaitForEndOfFrame();
        Application.LoadLevelAdditive("Farm_intro");
        _isLoaded = true;
    }

    IEnumerator coDisplayLogo()
    {
        // Null or destroyed entries are skipped. With an empty array the flag is set at once and
        // OnGUI draws only black.
        foreach (Texture Logo in Logos)
        {
            if (Logo)
            {
                _currentLogo = Logo;
                // Fading In
                float now = Time.time;
                float t0 = Time.time + _fadeDuration;
                while (true)
                {
                    now = Time.time;
                    if (_fadeDuration == 0 || (now - t0) > 0) break;
                    // Alpha runs from 1 down toward 0, revealing the logo. With 1.5 s, 0.75 s in
                    // gives 0.75 / 1.5 = 0.5. A zero duration skips the loop.
                    _alpha = (t0 - now) / _fadeDuration;
                    yield return new WaitForEndOfFrame();
                }
                // 3 sec
                yield return new WaitForSeconds(3);

                // Fading out
                t0 = Time.time;
                while (true)
                {
                    now = Time.time;
                    if (_fadeDuration == 0 || (now - t0) > _fadeDuration) break;
                    // Alpha climbs from 0 toward 1, covering the logo again before the next one.
                    _alpha = (now - t0) / _fadeDuration;
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        _logoFinished = true;
    }

    private void Update()
    {
        // Only this component is destroyed, not its GameObject.
        if (_isLoaded && _logoFinished)
        {
            GameManager.Instance.IntroPlaying = false;
            Destroy(this);
        }
    }

    void OnGUI()
    {
        if (_currentLogo && !_logoFinished && Logos.Length > 0)
        {
            // The first logo is letterboxed on black and faded through a black overlay. Later
            // logos fill the screen and fade through white.
            if (_currentLogo == Logos[0])
            {
                // Draw Logo
                int logoWidth_px = 1024;
                int logoHeight_px = 768;
                float height = Screen.height;
                // The logo is fitted by height at 4:3, or by width on screens that are taller than
                // 4:3.
                float width = height * logoWidth_px / logoHeight_px;

                if (((float)Screen.height / Screen.width) > ((float)logoHeight_px / logoWidth_px))
                {
                    width = Screen.width;
                    height = width * logoHeight_px / logoWidth_px;
                }

                GUI.DrawTexture(new Rect(0.0F, 0.0F, Screen.width, Screen.height), BlackTexture);
                GUI.DrawTexture(new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height), _currentLogo);
                GUI.color = new Color(1.0F, 1.0F, 1.0F, _alpha);
                GUI.DrawTexture(new Rect(0.0F, 0.0F, Screen.width, Screen.height), BlackTexture);
            }
            else
            {
                GUI.DrawTexture(new Rect(0.0F, 0.0F, Screen.width, Screen.height), _currentLogo);
                GUI.color = new Color(1.0F, 1.0F, 1.0F, _alpha);
                GUI.DrawTexture(new Rect(0.0F, 0.0F, Screen.width, Screen.height), WhiteTexture);
            }
        }
        else
        {
            // After the logos end, the screen stays black until both the load and the logos are
            // done.
            GUI.DrawTexture(new Rect(0.0F, 0.0F, Screen.width, Screen.height), BlackTexture);
        }
    }
}
