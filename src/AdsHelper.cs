/*
 * Keeps one persistent ad object that starts the Tapdaq ad manager and keeps ads preloaded. Once
 * Tapdaq reports its config loaded, it asks Advertising to load an interstitial and a video for
 * each of six placement tags. When an interstitial closes, it asks for a replacement with the same
 * tag.
 */
using UnityEngine;

using Tapdaq;

public class AdsHelper : Singleton<AdsHelper> {

    public override void Init()
    {
        // Keeps this object alive across scene loads, so its Tapdaq subscriptions outlive each
        // scene.
        DontDestroyOnLoad( this );
        Debug.Log( "Ads.Init()" );
        AdManager.Init();
    }
    
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static Tapdaq events from calling
    /// a disabled object.
    /// </summary>
    void OnEnable()
    {
        Tapdaq.TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        Tapdaq.TDCallbacks.AdAvailable += OnAdAvailable;
        Tapdaq.TDCallbacks.AdClosed += OnAdClosed;
    }
    
    void OnDisable()
    {
        Tapdaq.TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        Tapdaq.TDCallbacks.AdAvailable -= OnAdAvailable;
        Tapdaq.TDCallbacks.AdClosed -= OnAdClosed;
    }

    void OnTapdaqConfigLoaded ()
    {
        Advertising.RequestInterstitialAd( "start_game" );
        Advertising.RequestInterstitialAd( "main_menu" );
        Advertising.RequestInterstitialAd( "in_game_30_secs" );
        Advertising.RequestInterstitialAd( "in_game_60_secs" );
        Advertising.RequestInterstitialAd( "in_game_90_secs" );
        Advertising.RequestInterstitialAd( "in_game_120_secs" );

        Advertising.RequestVideoAd( "start_game" );
        Advertising.RequestVideoAd( "main_menu" );
        Advertising.RequestVideoAd( "in_game_30_secs" );
        Advertising.RequestVideoAd( "in_game_60_secs" );
        Advertising.RequestVideoAd( "in_game_90_secs" );
        Advertising.RequestVideoAd( "in_game_120_secs" );
    }
    
    void OnAdAvailable (TDAdEvent e)
    {
        if ( e.adType == "INTERSTITIAL" ) {
        }
    }

    void OnAdClosed (TDAdEvent e)
    {
        if( e.IsInterstitialEvent() )
        {
            // Reloading the same tag lets the next show for that placement find an ad ready.
            Advertising.RequestInterstitialAd( e.tag );
        }
    }
}
