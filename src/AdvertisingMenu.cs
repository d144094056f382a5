/*
 * Shows interstitial ads, switching between the ASE_AdMob and ASE_ChartBoost wrappers. Start
 * caches both ads when the wrapper tools are available and the device is online. Otherwise Update
 * retries about every 30 seconds until caching has succeeded once. After caching, Update shows an
 * ad whenever GameManager.Instance.DisplayAd is above 10 and no scene is loading, then sets that
 * counter back to 0.
 */
using UnityEngine;

//**********************************/
//** Classe gerant les pubs de notre magnifique jeu
//** Pour l'affichage de la pub, il suffit de la faire appellation à
//** ASE_ChartBoost.ShowInterstitial(_chartBoostInterstitielLocation);
//**********************************/

public class AdvertisingMenu : MonoBehaviour
{
    #region Fields

    private bool _adMobAdv;
    private string _chartBoostInterstitielLocation = string.Empty;
    private bool _cacheInit;
    private float _timeInitTry;

    #endregion Fields

    #region Methods

    /// <summary>
    /// Sets up the AdMob wrapper with the SDK settings and requests one interstitial. It also
    /// caches a ChartBoost interstitial at the configured location, which is kept for later Show
    /// calls. Setting _cacheInit stops the retry timer in Update and allows ads to show.
    /// </summary>
    private void CacheAdvert()
    {
        ASE_AdMob.Init(GameManager.Instance.TallariaSDK.AdMobPublisherId, GameManager.Instance.TallariaSDK.AdMobIsTesting);
        ASE_AdMob.RequestInterstitalAd(GameManager.Instance.TallariaSDK.AdMobInterstitialUnitId);
        _chartBoostInterstitielLocation = GameManager.Instance.TallariaSDK.ChartBoostInterstitielLocation;
        ASE_ChartBoost.CacheInterstitial(_chartBoostInterstitielLocation);
        _cacheInit = true;
    }

    #endregion Methods

    #region Unity

    private void Start()
    {
        if (ASE_Tools.Available && GameManager.Instance.CheckForInternetConnection())
        {
            CacheAdvert();
        }
    }

    /// <summary>
    /// Méthode de callback appelée à chaque frame
    /// </summary>
    private void Update()
    {
        if (!_cacheInit)
        {
            // The timer adds up frame time until it reaches 30 seconds; the next frame resets it
            // and tries again, so an offline start retries about every 30 seconds.
            if (_timeInitTry < 30) //Ajout a cause des noobs du reseau -,-'
            {
                _timeInitTry += Time.deltaTime;
            }
            else
            {
                _timeInitTry = 0;
                if (ASE_Tools.Available && GameManager.Instance.CheckForInternetConnection())
                {
                    CacheAdvert();
                }
            }
        }
        if (_cacheInit && ASE_Tools.Available && GameManager.Instance.DisplayAd > 10 && !GameManager.Instance.IsLoading) // Affichage des publicités
        {
            // _adMobAdv starts false, so the first ad comes from ChartBoost, and each shown ad
            // flips the flag. When AdMob has no ready ad, the flag still flips but DisplayAd is
            // not reset, so the next frame falls through to ChartBoost.
            if (_adMobAdv)
            {
                if (ASE_AdMob.IsInterstitialAdReady())
                {
                    ASE_AdMob.ShowInterstitialAd();
                    GameManager.Instance.DisplayAd = 0;
                    _adMobAdv = !_adMobAdv;
                }
                else
                {
                    _adMobAdv = !_adMobAdv;
                }
            }
            else
            {
                ASE_ChartBoost.ShowInterstitial(_chartBoostInterstitielLocation);
                GameManager.Instance.DisplayAd = 0;
                _adMobAdv = !_adMobAdv;
            }
        }
    }

    #endregion Unity
}
