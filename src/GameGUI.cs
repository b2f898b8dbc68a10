/*
 * Runs the in-game HUD for a cube solve: the timer or inspection countdown, the move count,
 * pausing, undo and redo, the win screen and the leaderboard hand-off. Update drives it each
 * frame: Escape leaves to the menu, the labels refresh, a tap while paused unpauses on release,
 * and the first solved frame shows the win view and reports the time. IsPaused is stored as the
 * pause label's active state and also locks cube input. Tapdaq callbacks pause the game while an
 * ad shows and unpause it on close, and the running timer triggers tagged ads at multiples of 30
 * seconds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameGUI : MonoBehaviour
{
	public Button3D WinFG;
	public GameObject WinBG;
	public Text TimerTxt;
	public Text MoveCount;
	public Text InspectionTimerTxt;
	public GameObject PauseTxt;
	public GameObject EventSys;
	public float PauseBufferTime = 0.8f;
	/// <summary>
	/// Static, so the last whole second seen survives scene reloads; it keeps one second from
	/// running the ad checks on several frames.
	/// </summary>
	private static int prevSeconds = 0;
	/// <summary>
	/// Set by a press while paused; the next release then calls PauseButtonPressed to unpause.
	/// </summary>
	private bool unPause;

	public bool IsPaused
	{
		get
		{
			// The pause text object is the only store of pause state, so whatever activates it
			// also counts as pausing.
			return PauseTxt.activeSelf;
		}
		private set
		{
			PauseTxt.SetActive(value);
			// Cube input follows the pause flag, so the cube cannot be turned under the pause
			// overlay or an ad.
			CubeManager.mainCube.IsInputLocked = value;
		}
	}

	/// <summary>
	/// When set, the next win-button tap or app resume goes to the main menu rather than opening a
	/// leaderboard.
	/// </summary>
	private bool shouldReturnToMain;
	/// <summary>
	/// Keeps the win handling in Update to a single frame.
	/// </summary>
	private bool hasHandledSolve;
	/// <summary>
	/// True between an ad's display callbacks and its close; it holds the inspection countdown and
	/// its label scale.
	/// </summary>
	private bool isViewingAd;

	private void OnEnable()
	{
		Tapdaq.TDCallbacks.AdWillDisplay += OnAdWillDisplay;
		Tapdaq.TDCallbacks.AdDidDisplay += OnAdDidDisplay;
		Tapdaq.TDCallbacks.AdClosed += OnAdClosed;
	}

	private void OnDisable()
	{
		Tapdaq.TDCallbacks.AdWillDisplay -= OnAdWillDisplay;
		Tapdaq.TDCallbacks.AdDidDisplay -= OnAdDidDisplay;
		Tapdaq.TDCallbacks.AdClosed -= OnAdClosed;
	}

	private void OnAdWillDisplay (Tapdaq.TDAdEvent e)
	{
		IsPaused = true;
		isViewingAd = true;
	}

	private void OnAdDidDisplay (Tapdaq.TDAdEvent e)
	{
		IsPaused = true;
		isViewingAd = true;
	}

	// Use this for initialization
	void Start()
	{
        FlurryManager.LogEvent("Main Game");
		PlayerPrefs.SetString("PreviousLevel", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		shouldReturnToMain = false;
		hasHandledSolve = false;
		isViewingAd = false;

		WinFG.OnClick += HandleWinFgOnClick;
		setWinViewVisibility( false );
		// Start hides the win view and clears pause, whatever the scene set up.
		IsPaused = false;
	}

	private void OnAdClosed (Tapdaq.TDAdEvent e)
	{
		UnPauseAfterAd();
	}

	private void UnPauseAfterAd()
	{
		isViewingAd = false;
		IsPaused = false;
	}
	 
	void OnDestroy()
	{
	}
	 
	private void OnApplicationPause( bool isPaused )
	{
		// Any app pause or resume leaves the game paused until the player taps. On resume, a
		// pending return sends the player to the main menu.
		IsPaused = true;
		if ( shouldReturnToMain && !isPaused )
		{
			shouldReturnToMain = false;
			UnityEngine.SceneManagement.SceneManager.LoadScene( "MainMenu" );
		}
	}

	private void HandleWinFgOnClick( object sender, EventArgs e )
	{
		// First tap after a win: a signed-in player whose submit did not fail sees the leaderboard
		// for the cube size, and the next tap or app resume goes to the menu. Players who are not
		// signed in, or whose submit failed, go straight to the menu.
		if ( shouldReturnToMain || !Social.localUser.authenticated )
		{
			shouldReturnToMain = false;
			UnityEngine.SceneManagement.SceneManager.LoadScene( "MainMenu" );
		}
		else
		{
			shouldReturnToMain = true;
			switch ( CubeManager.Size )
			{
			case CubeSize.Two:
				( ( GooglePlayGames.PlayGamesPlatform )Social.Active ).ShowLeaderboardUI( "LEADERBOARD_ID_2X2" );
				break;
			case CubeSize.Three:
				( ( GooglePlayGames.PlayGamesPlatform )Social.Active ).ShowLeaderboardUI( "LEADERBOARD_ID_3X3" );
				break;
			case CubeSize.Four:
				( ( GooglePlayGames.PlayGamesPlatform )Social.Active ).ShowLeaderboardUI( "LEADERBOARD_ID_4X4" );
				break;
			case CubeSize.Five:
				( ( GooglePlayGames.PlayGamesPlatform )Social.Active ).ShowLeaderboardUI( "LEADERBOARD_ID_5X5" );
				break;
			default:
				Debug.LogWarning("Tried submitting a score for a non-existant cube size!");
				break;
			}
		}
	}

	public void PauseButtonPressed()
	{
		isViewingAd = false;
		// EventSys is turned off while paused so UI buttons ignore clicks, and unPause is cleared
		// so the release of this press does not toggle again.
		IsPaused = !IsPaused;
		EventSys.SetActive( !IsPaused );
		unPause = false;
	}

	public void UndoButtonPressed()
	{
		// Undo is blocked while paused, mid-turn, solved or inspecting, while redo checks only
		// pause and turn state.
		if ( !IsPaused && CubeManager.mainCube.State == CubeState.Normal && !CubeManager.mainCube.IsSolved && !CubeManager.mainCube.IsInspecting )
		{
			MoveData move = MoveManager.UndoMove();
			if ( move != null )
			{
				CubeManager.mainCube.Rotate( move, true );
			}
		}
	}

	public void RedoButtonPressed()
	{
		if ( !IsPaused && CubeManager.mainCube.State == CubeState.Normal )
		{
			MoveData move = MoveManager.RedoMove();
			if ( move != null )
			{
				CubeManager.mainCube.Rotate( move, true );
			}
		}
	}

	void Update()
	{
		// GetKey is true on every frame the key is held, and the frame ends here after starting
		// the menu load.
		if( Input.GetKey( KeyCode.Escape ) )
		{
			HomeButtonPressed();
			return;
		}
		updateTimer();
		updateMoves();
		// The else keeps a press and release on the same frame from unpausing at once.
		if ( Input.GetMouseButtonDown( 0 ) && IsPaused )
		{
			unPause = true;
		}
		else if ( Input.GetMouseButtonUp( 0 ) && unPause )
		{
			PauseButtonPressed();
		}

		if ( CubeManager.mainCube.IsSolved && !hasHandledSolve )
		{
			hasHandledSolve = true;
			setWinViewVisibility( true );

			// Delete the cube (so we don't try to restore it in the future)
			CubeManager.DeleteCube();

			int seconds = 0;
		    // TimePassed counts seconds from Time.time, so this holds milliseconds: 65.4321 s
		    // becomes 65432.
		    seconds = Mathf.RoundToInt( CubeManager.mainCube.TimePassed * 1000 );
			// Submit score to leaderboard
			if ( !Social.localUser.authenticated )
			{
				shouldReturnToMain = true;
			}
			else
			{
				// Scores and the win_game milestone go out only for timed solves by signed-in
				// players. An untimed solve leaves shouldReturnToMain false, so the win tap opens
				// the leaderboard.
				if ( CubeManager.mainCube.TimerEnabled )
				{
					switch ( CubeManager.Size )
					{
					case CubeSize.Two:
						Social.ReportScore( seconds, "LEADERBOARD_ID_2X2", HandleLeaderboardScoreSubmitted );
						break;
					case CubeSize.Three:
						Social.ReportScore( seconds, "LEADERBOARD_ID_3X3", HandleLeaderboardScoreSubmitted );
						break;
					case CubeSize.Four:
						Social.ReportScore( seconds, "LEADERBOARD_ID_4X4", HandleLeaderboardScoreSubmitted );
						break;
					case CubeSize.Five:
						Social.ReportScore( seconds, "LEADERBOARD_ID_5X5", HandleLeaderboardScoreSubmitted );
						break;
					default:
						Debug.LogWarning("Tried submitting a score for a non-existant cube size!");
						break;
					}

				    Dictionary<String, object> winAttributes = new Dictionary<String, object>();
				    winAttributes.Add( "Seconds", seconds );
				    winAttributes.Add( "Size", ( int )CubeManager.Size );
                    // The type label is the enum name with "New" removed, so a value named NewX is
                    // sent as X.
                    winAttributes.Add( "Type", CubeManager.Type.ToString().Replace( "New", string.Empty ) );
                    Upsight.recordMilestoneEvent( "win_game", winAttributes );
				}
			}
		}
	}

	void HandleLeaderboardScoreSubmitted(bool _isSuccessful )
	{
		// A failed submit sends the next win tap straight to the menu.
		if (!_isSuccessful)
		{
			shouldReturnToMain = true;
		}
	}
	
	private void updateTimer()
	{
		// While shuffling, all three labels are hidden and no text, scale or colour is written.
		if ( CubeManager.mainCube.IsShuffling )
		{
			TimerTxt.gameObject.SetActive( false );
			InspectionTimerTxt.gameObject.SetActive( false );
			MoveCount.gameObject.SetActive( false );
		}
		else
		{
			Text textComp;
			string timerString;
			float scale = 1;
			Color color;
			if ( CubeManager.mainCube.IsInspecting )
			{
				if ( isViewingAd )
				{
					// While an ad shows, the countdown is held at CubeManager.InspectionTime (zero
					// when the timer is off), so it starts over after the ad.
					CubeManager.mainCube.InspectionTime = CubeManager.mainCube.TimerEnabled ? CubeManager.InspectionTime : 0;
				}
				InspectionTimerTxt.gameObject.SetActive( CubeManager.mainCube.InspectionTime > 0 );
				TimerTxt.gameObject.SetActive( false );
				MoveCount.gameObject.SetActive( false );
				textComp = InspectionTimerTxt;

				float inspectionTime = CubeManager.mainCube.InspectionTime;
				// The "00" format rounds and pads to two digits: 7.6 shows as "08".
				timerString = string.Format( "{0:00}", inspectionTime );
				if ( !isViewingAd )
				{
					// The label shrinks from full size toward nearly zero as InspectElapsed goes
					// from 0 to 1, and Lerp clamps any value beyond that range.
					scale = Mathf.Lerp( 1f, 0.001f, CubeManager.mainCube.InspectElapsed );
				}
				// Green above 5 seconds left, red at 5 or below.
				color = inspectionTime > 5f ? Color.green : Color.red;
			}
			else
			{
				InspectionTimerTxt.gameObject.SetActive( false );
				TimerTxt.gameObject.SetActive( CubeManager.mainCube.TimerEnabled );
				MoveCount.gameObject.SetActive( CubeManager.mainCube.TimerEnabled );
				textComp = TimerTxt;

				if( IsPaused )
				{
					// While paused, StartTime moves forward by each frame's time, so TimePassed
					// holds still and paused time is not counted.
					CubeManager.mainCube.StartTime += Time.deltaTime;
				}
				// After a solve, TimePassed stays frozen at the solve time.
				if ( !CubeManager.mainCube.IsSolved )
				{
					CubeManager.mainCube.TimePassed = Time.time - CubeManager.mainCube.StartTime;
				}

				float secsCount = CubeManager.mainCube.TimePassed;

				int minutes = ( int )( secsCount / 60 );
				// Example: 125.7 s gives 2 minutes and 5 seconds, shown as "2:05".
				int seconds = ( int )( secsCount % 60 );
	 
				timerString = string.Format( "{0}:{1:00}", minutes, seconds );
				scale = 1;
				color = Color.white;

				int currentSeconds = Mathf.FloorToInt( secsCount );
				// Each new whole second runs the ad checks once. At 60 s both the 30 and 60 tags
				// match, and at 120 s the 30, 60 and 120 tags match.
				if ( currentSeconds != prevSeconds && currentSeconds > 0 )
				{
					if ( currentSeconds % 30 == 0 )
					{
						Advertising.ShowGeneralAd( "in_game_30_secs" );
					}
					if ( currentSeconds % 60 == 0 )
					{
						Advertising.ShowGeneralAd( "in_game_60_secs" );
					}
					if ( currentSeconds % 90 == 0 )
					{
						Advertising.ShowGeneralAd( "in_game_90_secs" );
					}
					if ( currentSeconds % 120 == 0 )
					{
						Advertising.ShowGeneralAd( "in_game_120_secs" );
					}
				}
				prevSeconds = currentSeconds;
			}

			// Inspection uses the shrinking scale, and the running timer always sets it back to 1.
			textComp.gameObject.transform.localScale = Vector3.one * scale;
			textComp.text = timerString;
            textComp.color = color;
		}
	}

	private void updateMoves()
	{
		string moveCountNum = MoveManager.MoveCount.ToString();
		MoveCount.text = "Moves: "+moveCountNum;
	}

	private void setWinViewVisibility( bool visible )
	{
		WinFG.gameObject.SetActive( visible );
		WinBG.SetActive( visible );
	}

	public void HomeButtonPressed()
	{
		// If the cube has been solved, it will be reset when
		// the player goes to the main menu and have to generate a new cube.
		// In that case, we should delete the cube because when the app becomes
		// focused, it may try to initialize the cube with a stale value.
		if ( CubeManager.mainCube.IsSolved || CubeManager.mainCube.IsShuffling )
		{
			CubeManager.DeleteCube();
			CubeManager.mainCube.Reset();
		}
		else if ( !CubeManager.mainCube.IsSolved )
		{
			// Otherwise the settings and current cube are saved before leaving.
			CubeManager.SaveSettings();
			CubeManager.SaveCube();
		}

		UnityEngine.SceneManagement.SceneManager.LoadScene( "MainMenu" );
	}
	
	
}
