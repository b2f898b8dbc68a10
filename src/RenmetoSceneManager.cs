/*
 * Keeps scene and ad state for the whole run in one persistent singleton. Update follows the
 * active scene's build index, ad callbacks update the playing flags, and purchase calls toggle a
 * flag; all of these are read through static properties.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RenmetoSceneManager : Singleton<RenmetoSceneManager>
{
	int currentLevel;
	int previousLevel;
	bool isLaunchMenu;
	bool isPurchasing;

	bool isAdLoaded;
	bool isAdPlaying;

	public static int GetPreviousLevel
	{
		get
		{
			// Before any change of scene the stored value is -1, which reads as 0.
			return (Instance.previousLevel >= 0 ? Instance.previousLevel : 0);
		}
	}

	public static bool IsLaunchMenu
	{
		get
		{
			return Instance.isLaunchMenu;
		}
	}

	public static bool IsPurchasing
	{
		get
		{
			return Instance.isPurchasing;
		}
	}

	public static bool IsAdLoaded
	{
		get
		{
			return Instance.isAdLoaded;
		}
	}
	
	public static bool IsAdPlaying
	{
		get
		{
			return Instance.isAdPlaying;
		}
	}

	void OnEnable()
	{
		// Each handler is removed again in OnDisable, so re-enabling does not add it twice.
		Tapdaq.TDCallbacks.AdAvailable += OnAdAvailable;
		Tapdaq.TDCallbacks.AdWillDisplay += OnAdWillDisplay;
		Tapdaq.TDCallbacks.AdDidDisplay += OnAdDidDisplay;
		Tapdaq.TDCallbacks.AdClosed += OnAdClosed;
	}

	void OnDisable()
	{
		Tapdaq.TDCallbacks.AdAvailable -= OnAdAvailable;
		Tapdaq.TDCallbacks.AdWillDisplay -= OnAdWillDisplay;
		Tapdaq.TDCallbacks.AdDidDisplay -= OnAdDidDisplay;
		Tapdaq.TDCallbacks.AdClosed -= OnAdClosed;
	}

	void OnAdAvailable(Tapdaq.TDAdEvent e)
	{ 
		isAdLoaded = true;
	}

	void OnAdWillDisplay(Tapdaq.TDAdEvent e)
	{ 
		Instance.isAdPlaying = true;
	}

	void OnAdDidDisplay(Tapdaq.TDAdEvent e)
	{
		Instance.isAdPlaying = true;
	}

	void OnAdClosed(Tapdaq.TDAdEvent e)
	{
		Instance.isAdPlaying = false;
	}

	public override void Init()
	{
		DontDestroyOnLoad(this);

		currentLevel = -1;
		previousLevel = -1;
		isLaunchMenu = true;

		isPurchasing = false;

		isAdLoaded = false;
		isAdPlaying = false;
	}

	void Update()
	{
		if (isLaunchMenu)
		{
			// Once any scene other than build index 0 is active, the launch-menu flag stays false
			// for the run.
			if (SceneManager.GetActiveScene().buildIndex != 0)
			{
				isLaunchMenu = false;
			}
		}

		if (currentLevel != SceneManager.GetActiveScene().buildIndex)
		{
			// Example: starting in scene 0 gives previous -1 and current 0; loading scene 2 then
			// gives previous 0 and current 2.
			previousLevel = currentLevel;

			currentLevel = SceneManager.GetActiveScene().buildIndex;
		}
	}

	public void PurchaseStart()
	{
		isPurchasing = true;
	}

	public void PurchaseStop()
	{
		// isPurchasing stays true for one more second after the purchase ends.
		Invoke("stopPurchasing", 1.0f);
	}

	void stopPurchasing()
	{
		isPurchasing = false;
	}

}
