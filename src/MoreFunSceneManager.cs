/*
 * Tracks when the MoreFun scene was last shown and decides whether it is due again, keeping that
 * time as a small JSON object in a file under the persistent data path. Init either loads the
 * saved time or, when no file exists, treats the session as a first launch and writes an empty
 * file. shouldMoreFunBeDisplayed compares whole elapsed minutes against an interval, and
 * showMoreFunScene saves the current time and then loads the scene. All state is static, so the
 * static methods work without the instance.
 */
using System.IO;
using AmazonCommon;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

/// <summary>
/// Plain data holder with four public string fields and no behavior of its own.
/// </summary>
public class MoreFunProduct
{
	public string title;
	public string shortName;
	public string url;
	public string androidIconPath;
}

public class MoreFunSceneManager : Singleton<MoreFunSceneManager>
{

#region Public Methods
	public const string MORE_FUN_SCENE_NAME = "MoreFunScene";
	public const string MORE_FUN_DATE_FILE_NAME = "MoreFun.txt";
	/// <summary>
	/// The same format writes and parses the stored date, so changing it makes older files fail to
	/// parse and the scene counts as never shown.
	/// </summary>
	public const string DATE_FORMAT = "yyyy/MM/dd HH:mm:ss";

	public const int DEFAULT_MORE_FUN_INTERVAL_MINUTES = 60;

	/// <summary>
	/// Stays true for the whole session in which the file was first created, because only Init
	/// clears it and only when the file already exists; while it is true, no display is ever due.
	/// </summary>
	protected static bool FirstLaunch = true;
	/// <summary>
	/// DateTime.MinValue marks never shown; every check below compares against it.
	/// </summary>
	protected static DateTime MoreFunLastShownDate = DateTime.MinValue;

	public override void Init()
	{
		// Keeps the manager alive across scene loads, including the one showMoreFunScene starts.
		DontDestroyOnLoad(this);

		if (hasMoreFunDataFile())
		{
			FirstLaunch = false;

			readFromMoreFunDataFile();

			// The int cast truncates toward zero, so 89.9 elapsed minutes logs as 89.
			int minutes = (int)DateTime.Now.Subtract(MoreFunLastShownDate).TotalMinutes;
			if (hasMoreFunBeenSeen())
				Debug.Log("MoreFunSceneManager: MoreFun last seen: " + MoreFunLastShownDate.ToString(DATE_FORMAT) + " (" + minutes + " minute" + (minutes == 1 ? String.Empty : "s") + " ago).");
			else
				Debug.Log("MoreFunSceneManager: MoreFun has never been seen.");
		}
		else
		{
			Debug.Log("MoreFunSceneManager: First launch.");
			// No date is set yet, so this writes an empty JSON object; the next launch finds the
			// file and is no longer treated as first.
			writeToMoreFunDataFile();
		}
	}

	public static string getMoreFunDataFilePath()
	{
		return Path.Combine(Application.persistentDataPath, MORE_FUN_DATE_FILE_NAME);
	}

	public static bool hasMoreFunBeenSeen()
	{
		return DateTime.Compare(MoreFunLastShownDate, DateTime.MinValue) != 0;
	}

	public static bool isFirstLaunch()
	{
		return FirstLaunch;
	}

	public static DateTime getMoreFunLastShownDate()
	{
		return MoreFunLastShownDate;
	}

	public static bool shouldMoreFunBeDisplayed()
	{
		if (Debug.isDebugBuild)
			// Every minute in debug builds.
			return shouldMoreFunBeDisplayed(1);

		// Once every hour on release build.
		return shouldMoreFunBeDisplayed(DEFAULT_MORE_FUN_INTERVAL_MINUTES);
	}

	public static bool shouldMoreFunBeDisplayed(int intervalInMinutes)
	{
		if (FirstLaunch)
			return false;

		if (DateTime.Compare(MoreFunLastShownDate, DateTime.MinValue) == 0)
			return true;

		// Example with the 60-minute interval: shown at 10:00 and checked at 10:45 gives minutes
		// 45 and remainingMinutes 15, so the result is false; from 11:00 on, minutes reaches 60
		// and the result is true.
		int minutes = (int)DateTime.Now.Subtract(MoreFunLastShownDate).TotalMinutes;

		int remainingMinutes = intervalInMinutes - minutes;
		if (minutes < intervalInMinutes)
			Debug.Log("MoreFunSceneManager: MoreFun last was last displayed : " + MoreFunLastShownDate.ToString(DATE_FORMAT) + " (" + minutes + " minute" + (minutes == 1 ? String.Empty : "s") + " ago and shoud not be displayed until " + remainingMinutes + " minute" + (remainingMinutes == 1 ? String.Empty : "s") + " from now.");
		else
			Debug.Log("MoreFunSceneManager: MoreFun last was last displayed : " + MoreFunLastShownDate.ToString(DATE_FORMAT) + " (" + minutes + " minute" + (minutes == 1 ? String.Empty : "s") + " ago.");
		
		return minutes >= intervalInMinutes;
	}

	public static void updateMoreFunLastShownDate()
	{
		updateMoreFunLastShownDate(DateTime.Now);
	}

	public static void updateMoreFunLastShownDate(DateTime date)
	{
		MoreFunLastShownDate = date;
		// Every update rewrites the whole file at once, so the time is kept even if the app quits
		// right after.
		writeToMoreFunDataFile();
	}

	public static void showMoreFunScene()
	{
		// The time is saved before the scene loads, so the interval counts from the moment of
		// loading.
		updateMoreFunLastShownDate();
		SceneManager.LoadScene(MORE_FUN_SCENE_NAME);
	}

	//---[ MoreFun JSON Data ]-----------------------------------------------

	protected static bool hasMoreFunDataFile()
	{
		return File.Exists(getMoreFunDataFilePath());
	}

	/// <summary>
	/// Returns true once the text decodes to an object, even when the date key is absent; returns
	/// false for a missing, unreadable or empty file, or for text that is not an object.
	/// </summary>
	public static bool readFromMoreFunDataFile()
	{
		// Make sure we have a MoreFun JSON data file.
		if (!hasMoreFunDataFile())
			return false;

		string dataFilePath = getMoreFunDataFilePath();

		Debug.Log("MoreFunSceneManager: Reading MoreFun JSON data from file: " + dataFilePath);

		string dataString = null;
		try
		{
			dataString = File.ReadAllText(dataFilePath);
		}
		catch (Exception ex)
		{
			Debug.LogError("MoreFunSceneManager: Failed to read MoreFun JSON data:");
			Debug.LogException(ex);
			return false;
		}

		// If file contents is empty, skip processing and stop here.
		if (String.IsNullOrEmpty(dataString))
			return false;			

		// A blank file decodes to an empty object, so the key is absent and the date keeps its
		// MinValue default. Text that is not an object, or a date that does not parse, counts as
		// never shown, and the next showing writes the file anew.
		Hashtable jsonData = MiniJSON.jsonDecode(dataString) as Hashtable;
		if (jsonData == null)
			return false;

		// MoreFun last shown
		if (jsonData.ContainsKey("MoreFunLastShownDate"))
			DateTime.TryParseExact(jsonData["MoreFunLastShownDate"].ToString(), DATE_FORMAT, null, System.Globalization.DateTimeStyles.None, out MoreFunLastShownDate);
	
		return true;
	}

	public static bool writeToMoreFunDataFile()
	{
		Hashtable jsonData = new Hashtable();

		// MoreFun last shown
		string dataFilePath = getMoreFunDataFilePath();
		// An unset date is left out instead of being written as MinValue, and the read side turns
		// a missing key back into never shown.
		if (DateTime.Compare(MoreFunLastShownDate, DateTime.MinValue) != 0)
		{
			jsonData.Add("MoreFunLastShownDate", MoreFunLastShownDate.ToString(DATE_FORMAT));

			Debug.Log("MoreFunSceneManager: Writing \"" + MoreFunLastShownDate.ToString(DATE_FORMAT) + "\" to MoreFun JSON data to file: " + dataFilePath);
		}
		else
		{
			Debug.Log("MoreFunSceneManager: Writing blank MoreFun JSON data file.");
		}

		try
		{
			File.WriteAllText(dataFilePath, MiniJSON.jsonEncode(jsonData));
		}
		catch (Exception ex)
		{
			Debug.LogError("MoreFunSceneManager: Failed to save MoreFun JSON data:");
			Debug.LogException(ex);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns false when there is no file to delete or the delete throws; the in-memory date is
	/// left as it is.
	/// </summary>
	protected static bool removeMoreFunDataFile()
	{
		// First, make sure we have a MoreFun JSON data file.
		if (!hasMoreFunDataFile())
			return false;

		string dataFilePath = getMoreFunDataFilePath();

		try
		{
			File.Delete(dataFilePath);

			Debug.Log("MoreFunSceneManager: Removed MoreFun JSON data file: \"" + dataFilePath + "\".");
		}
		catch (Exception ex)
		{
			Debug.LogError("MoreFunSceneManager: MoreFun JSON data file removal failed:");
			Debug.LogException(ex);
			return false;
		}

		return true;
	}
#endregion
}
