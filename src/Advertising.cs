/*
 * Static gateway between game code and the Tapdaq AdManager for tagged interstitial and video ads.
 * Requests go through only if the user has not bought the "no_ads" item through Unibiller and the
 * network is reachable. The show methods return early while RenmetoSceneManager.IsAdPlaying is
 * set. They show an ad only when AdManager has one ready for the tag and
 * RenmetoSceneManager.IsAdLoaded is true; otherwise they request a load so a later call can
 * succeed. ShowGeneralAd prefers a video over an interstitial for the same tag.
 */
using UnityEngine;

using Tapdaq;

public class Advertising
{
	/// <summary>
	/// Result of PrepareAds: which kind ShowGeneralAd should show, or None when neither is ready.
	/// </summary>
	public enum TypeAds
	{
		None = -1,
		Interstitital = 0,
		Video = 1
	};
	
    /// <summary>
    /// True once the "no_ads" purchase count is above zero; the request and show methods treat that
    /// as opting out of ads.
    /// </summary>
    public static bool UserRemovedAds()
    {
        return Unibiller.GetPurchaseCount( "no_ads" ) > 0;
    }

    public static void ShowBannerAd()
    {
        if ( !UserRemovedAds() && Application.internetReachability != NetworkReachability.NotReachable )
        {
        }
    }

    public static void DestroyBannerAd()
    {
        if ( !UserRemovedAds() )
        {
        }
    }

    /// <summary>
    /// When offline or ads are removed, the request is dropped with no retry; a later show attempt
    /// or AdsHelper's reload on close asks again.
    /// </summary>
    public static void RequestInterstitialAd( string tag )
    {
        if ( !UserRemovedAds() && Application.internetReachability != NetworkReachability.NotReachable )
        {
            AdManager.LoadInterstitialWithTag( tag );
        }
    }

    public static void ShowInterstitialAd( string tag, bool gameEnded )
    {
        if ( RenmetoSceneManager.IsAdPlaying )
        {
            return;
        }

        Debug.Log( "Asking for Ad..." );
        if ( !UserRemovedAds() )
        {
            Debug.Log( "Getting ready to show ad..." );

            // A show needs both a loaded ad for this tag and RenmetoSceneManager.IsAdLoaded. If
            // either is missing, a load is requested and nothing is shown this time.
            if ( AdManager.IsInterstitialReadyWithTag( tag ) && RenmetoSceneManager.IsAdLoaded )
            {
                AdManager.ShowInterstitial( tag );
            }
            else
            {
                RequestInterstitialAd( tag );
                return;
            }
        }
    }

    public static void RequestVideoAd( string tag )
    {
        if ( !UserRemovedAds() && Application.internetReachability != NetworkReachability.NotReachable )
        {
            AdManager.LoadVideoWithTag( tag );
        }
    }

    public static void ShowVideoAd( string tag )
    {
        if ( RenmetoSceneManager.IsAdPlaying )
        {
            return;
        }

        Debug.Log( "Asking for Video Ad..." );
        if ( !UserRemovedAds() )
        {
            Debug.Log( "Getting ready to show video ad..." );

            // Uses the same rule as the interstitial path: both checks must hold, or else a video
            // load is requested and nothing plays.
            if ( AdManager.IsVideoReadyWithTag( tag ) && RenmetoSceneManager.IsAdLoaded )
            {
                AdManager.ShowVideo( tag );
            }
            else
            {
                RequestVideoAd( tag );
                return;
            }
        }
    }

    /// <summary>
    /// Checks and shows only the video ad for the tag, with the same flow as ShowVideoAd.
    /// </summary>
    public static void ShowAd( string tag, bool gameEnded )
    {
        if ( RenmetoSceneManager.IsAdPlaying )
        {
            return;
        }

        Debug.Log( "Asking for Ad : " + tag );
        if ( !UserRemovedAds() )
        {
            Debug.Log( "Getting ready to show ad : " + tag );
            
            if ( AdManager.IsVideoReadyWithTag( tag ) && RenmetoSceneManager.IsAdLoaded )
            {
                AdManager.ShowVideo( tag );
            }
            else
            {
                RequestVideoAd( tag );
                return;
            }
        }
    }

	public static void ShowGeneralAd( string tag )
	{
        Debug.Log( "ShowGeneralAd : " + RenmetoSceneManager.IsAdPlaying );
		if ( RenmetoSceneManager.IsAdPlaying )
		{
			return;
		}
        Debug.Log( "ShowGeneralAd - PrepareAds" );
		// PrepareAds has side effects: each kind that is not ready gets a load request.
		TypeAds type = PrepareAds( tag );
		switch ( type )
		{
		case TypeAds.None:
			Debug.Log( "ShowGeneralAd - No Ad Ready" );
			break;
		case TypeAds.Interstitital:
			Debug.Log( "ShowGeneralAd - Interstitital : " + tag );
            AdManager.ShowInterstitial( tag );
			break;
		case TypeAds.Video:
            Debug.Log( "ShowGeneralAd - Video : " + tag );
			AdManager.ShowVideo( tag );
			break;
		}
	}

	/// <summary>
	/// The interstitial is checked only if the video is not ready. Example: video missing and
	/// interstitial ready gives one video load request and a return of Interstitital. With both
	/// missing, both loads are requested and None is returned.
	/// </summary>
	private static TypeAds PrepareAds( string tag )
	{
		TypeAds TypeAds = TypeAds.None;
		if ( IsVideoAdReady( tag ) )
		{
			TypeAds = TypeAds.Video;
		}
		else if ( IsIntestitialAdReady( tag ) )
		{
			TypeAds = TypeAds.Interstitital;
		}

		return TypeAds;
	}

	/// <summary>
	/// This readiness check also triggers a load: when it returns false, it has already requested
	/// an interstitial for the tag.
	/// </summary>
	private static bool IsIntestitialAdReady( string tag )
	{
		if ( AdManager.IsInterstitialReadyWithTag( tag ) && RenmetoSceneManager.IsAdLoaded )
		{
			return true;
		}
		else
		{
            RequestInterstitialAd( tag );
			return false;
		}
	}

	/// <summary>
	/// When it returns false, it has already requested a video load for the tag.
	/// </summary>
	private static bool IsVideoAdReady( string tag )
	{
		if ( AdManager.IsVideoReadyWithTag( tag ) && RenmetoSceneManager.IsAdLoaded )
		{
			return true;
		}
		else
		{
            RequestVideoAd( tag );
			return false;
		}
	}
}
