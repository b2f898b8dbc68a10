/*
 * Sets up the main menu when its scene starts. It records the scene name and may hand off to the
 * MoreFun screen and stop there. Otherwise it shows an ad, raises four buttons and wires their
 * click handlers. It then activates Google Play Games and asks the player to sign in at most once
 * per run; the leaderboard button gets its handler only after sign-in succeeds, and is hidden when
 * sign-in fails or was already tried. The Play, Solver and Teacher handlers each load another
 * scene, and Update quits the app while Escape is held.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Advertisements;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MainMenu : MonoBehaviour {
	
	#region Google Play Stuff
	/// <summary>
	/// Static, so it outlives reloads of this scene and the sign-in prompt is attempted at most
	/// once per run.
	/// </summary>
	static bool SeenLeaderboardAuth = false;
	#endregion
	
	public Button3D MoreFunBtn, LeaderboardBtn, TeacherBtn, SolverBtn;
	public GameObject MoreFunManagerObj;
	public GameObject MoreFunNotification;
	
	public Button3D PlayBtn;
	
	bool isiPad;
	
	void Start()
	{
		Application.stackTraceLogType = StackTraceLogType.None;
		Input.multiTouchEnabled = false;

		FlurryManager.LogEvent("Main Menu");

		// Runs before the early return below, so the name is stored even when the MoreFun screen
		// takes over.
		PlayerPrefs.SetString("PreviousLevel", SceneManager.GetActiveScene().name);

		// On the launch menu of a later launch, the MoreFun screen is shown first once its interval
		// has passed; its Exit returns here, and then the buttons get their handlers.
		if (RenmetoSceneManager.IsLaunchMenu)
		{
			if (MoreFunSceneManager.shouldMoreFunBeDisplayed())
			{
				MoreFunSceneManager.showMoreFunScene();
				// Returning here skips the ad, the Google Play setup and every handler hookup.
				return; 
			}
		}
		
		Upsight.recordMilestoneEvent("main_menu", null);
		
		Advertising.ShowGeneralAd("main_menu");
		
		// Each start adds 0.1 up to the positions saved in the scene; the Play button is not
		// moved.
		SolverBtn.transform.position += Vector3.up * 0.1f;
		TeacherBtn.transform.position += Vector3.up * 0.1f;
		LeaderboardBtn.transform.position += Vector3.up * 0.1f;
		MoreFunBtn.transform.position += Vector3.up * 0.1f;

		PlayBtn.OnClick += HandlePlayBtnOnClick;
		SolverBtn.OnClick += HandleSolverBtnOnClick;
		TeacherBtn.OnClick += HandleTeacherBtnOnClick;
		MoreFunBtn.OnClick += HandleMoreFunBtnOnClick;
		
		
		
		#region Google Play stuff
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		
		if (!Social.localUser.authenticated)
		{
            if (!MainMenu.SeenLeaderboardAuth)
            {
			    // Authenticate and register a ProcessAuthentication callback
			    // This call needs to be made before we can proceed to other calls in the Social API
			    Social.localUser.Authenticate(HandleLeaderboardAuthenticated);
            }
            else
            {
                // Sign-in was already tried this run without success, so the leaderboard button is
                // hidden.
                this.LeaderboardBtn.gameObject.SetActive(false);
            }
		}
		else
		{
			FinalizeLeaderboardInteraction();
		}
		#endregion
		
		if (RenmetoSceneManager.IsLaunchMenu)
		{
		}
	}
	
	void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	void HandleLeaderboardAuthenticated(bool _isLoggedIn)
	{
		// Set on success and failure alike, so a later visit to the menu hides the button instead
		// of asking again.
		MainMenu.SeenLeaderboardAuth = true;

		if (!_isLoggedIn)
		{
			if (LeaderboardBtn != null)
			{
				this.LeaderboardBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			FinalizeLeaderboardInteraction();
		}
	}
	
	void FinalizeLeaderboardInteraction()
	{
		if (LeaderboardBtn != null)
		{
			this.LeaderboardBtn.OnClick += HandleLeaderboardOnClick;
		}
	}
	
	void HandleMoreFunBtnOnClick (object sender, EventArgs e)
	{
		Application.OpenURL("http://morefun.example/");
	}
	
	void HandleLeaderboardOnClick (object sender, EventArgs e)
	{
		#region Google Play Stuff
		if (!Social.localUser.authenticated)
			return;

		Debug.Log("HandleLeaderboardOnClick -- CubeManager.Size: " 
			+ CubeManager.Size);
		// Opens the leaderboard that matches the current cube size; any other size only logs a
		// warning.
		switch (CubeManager.Size)
		{
			case (CubeSize.Two):
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_2X2");
				break;
			case (CubeSize.Three):
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_3X3");
				break;
			case (CubeSize.Four):
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_4X4");
				break;
			case (CubeSize.Five):
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_5X5");
				break;
			default:
				Debug.LogWarning("Tried submitting a score for a non-existant cube size!");
				break;
		}
		#endregion
	}

	void HandlePlayBtnOnClick(object sender, EventArgs e)
	{
		Debug.Log("Loading Skin Menu Chooser...");
		SceneManager.LoadScene("SkinChooserScene");
	}

	/// <summary>
	/// Loads the Solver setup menu when clicked.
	/// </summary>
	void HandleSolverBtnOnClick (object sender, EventArgs e) 
	{
		SceneManager.LoadScene("SolverSetupScene");
	}
	/// <summary>
	/// Loads the teacher mode scene when clicked
	/// </summary>
	void HandleTeacherBtnOnClick (object sender, EventArgs e) 
	{
		SceneManager.LoadScene ("TeacherScene");
	}
}
