/*
 * Persists the cube game's state as JSON files under Application.persistentDataPath: one settings
 * file, one save per cube size and type, and one sticker-colour layout file. The static properties
 * forward to the singleton's fields, so every save and load shares the same Size, Type, Timer and
 * InspectionTime values. Init loads settings, and when the settings file is missing LoadSettings
 * first runs the legacy import, which writes a fresh settings file before it is read. Cube saves
 * and loads act on whichever Cube is in the scene and on MoveManager's move count, and the current
 * Size and Type choose the file.
 */
using UnityEngine;
using System.Collections;
using System.IO;

using System;
using System.Security.Cryptography;

public class CubeManager : Singleton<CubeManager> {
	/*******************************CHANGE THIS ON AN UPDATE***************************************/
	private const string FILE_NAME = "settings.json";
    private const string CUBELAYOUT_FILE_NAME = "cubelayout.json";
    /// <summary>
    /// Written under the SaveVersion key into every settings, cube and layout file; none of the
    /// loaders in this class read it back.
    /// </summary>
    private const string SAVE_VERSION = "2.0f";
    /************************************************************************************************/

    private bool _newCube = true;
    /// <summary>
    /// These defaults match the values DeleteGame writes back, so a deleted settings state and a
    /// never-saved one look the same.
    /// </summary>
    private bool _timer = true;
    private int _inspectionTime = 10;
    private CubeSize _cubeSize = CubeSize.Three;
    private CubeType _cubeType = CubeType.Classic;

	#region Properties
    /// <summary>
    /// Searches the scene on every access instead of caching, so it follows scene changes; it
    /// yields null when no Cube exists, and the callers below use it without a null check.
    /// </summary>
    public static Cube mainCube {
        get { return FindObjectOfType(typeof(Cube)) as Cube; }
    }

    /// <summary>
    /// Cleared after a successful cube save, load or delete; nothing in this class sets it back to
    /// true.
    /// </summary>
    public static bool IsNewCube {
        get { return Instance._newCube; }
        set { Instance._newCube = value; }
    }

    public static bool Timer {
        get { return CubeManager.Instance._timer; }
        set { CubeManager.Instance._timer = value; }
    }

    public static int InspectionTime {
        get { return CubeManager.Instance._inspectionTime; }
        set { CubeManager.Instance._inspectionTime = value; }
    }

    public static CubeSize Size {
        get { return CubeManager.Instance._cubeSize; }
        set { CubeManager.Instance._cubeSize = value; }
    }

    public static CubeType Type {
        get { return CubeManager.Instance._cubeType; }
        set { CubeManager.Instance._cubeType = value; }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// DontDestroyOnLoad keeps this object and its loaded settings alive across scene loads,
    /// including the MainMenu reload that ImportOldGame triggers.
    /// </summary>
    public override void Init() {
        DontDestroyOnLoad(this.gameObject);

        // Load settings file
        LoadSettings();
    }

    private static string GamePath() {
        return Path.Combine(Application.persistentDataPath, FILE_NAME);
    }

    /// <summary>
    /// An exception from the existence check is logged and treated as "no file", so callers take
    /// their missing-file path instead of throwing.
    /// </summary>
    public static bool CheckSettings() {
        bool result = false;

        try {
            result = File.Exists(GamePath());
        } catch (Exception e) {
            result = false;
            Debug.LogError("Checking for the settings failed:");
            Debug.LogException(e);
        }

        if (result) {
            Debug.Log("Found the settings file!");
        } else {
            Debug.Log("No settings file found...");
        }

        return result;
    }

    /// <summary>
    /// The state table is built before the try block, so only the file write is guarded; a failed
    /// write is logged and the method returns normally.
    /// </summary>
    public static void SaveSettings() {
        string jsonEncoded = AmazonCommon.MiniJSON.jsonEncode(SettingsState());
        try {
            File.WriteAllText(GamePath(), jsonEncoded);
            Debug.Log("Settings file saved successfully!");
        } catch (Exception e) {
            Debug.LogError("Saving the settings file has failed:");
            Debug.LogException(e);
        }
    }

    public static void LoadSettings() {
        // Check if file exists
        if (!CheckSettings()) {
            // ImportOldGame calls SaveSettings first, so the settings file exists when it is read
            // below, even if no legacy files are found.
            ImportOldGame();
        }

        try {
            // Read json from file
            string json = File.ReadAllText(GamePath());
            Hashtable currGame = new Hashtable();
            // A malformed file makes this cast or the lookups below throw; the catch leaves any
            // field not yet assigned at its previous value.
            currGame = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(json);

            // Now use data
            Timer = Convert.ToBoolean(currGame["Timer"]);
            InspectionTime = Convert.ToInt32(currGame["InspectionTime"]);
            // Values were saved in lower case, e.g. "three", so Enum.Parse is called with
            // ignoreCase true to map them back to CubeSize.Three.
            Size = (CubeSize)Enum.Parse(typeof(CubeSize), currGame["TitleSize"].ToString().Trim().ToLower(), true);
            Type = (CubeType)Enum.Parse(typeof(CubeType), currGame["TitleType"].ToString().Trim().ToLower(), true);

            Debug.Log("Settings loaded successfully!");
        } catch (Exception e) {
            Debug.LogError("Loading the settings file failed:");
            Debug.LogException(e);
        }
    }

    public static void DeleteGame() {
        // Check if saved game already exists
        if (!CheckSettings()) {
            Debug.LogError("Settings file does not exist!!");
            return;
        }
        try {
            // Delete file
            File.Delete(GamePath());
            Debug.Log("Settings file deleted successfully!");

            // Reset to default game
            Timer = true;
            InspectionTime = 10;
            Size = CubeSize.Three;
            Type = CubeType.Classic;
            SaveSettings();
        } catch (Exception e) {
            Debug.LogError("Deleting the settings file failed:");
            Debug.LogException(e);
        }
    }

    #region Cube Methods
    /// <summary>
    /// Every value is stored as a lower-case string, e.g. Timer true becomes "true" and
    /// InspectionTime 10 becomes "10", which Convert.ToBoolean and Convert.ToInt32 in LoadSettings
    /// parse back.
    /// </summary>
    private static Hashtable SettingsState() {
        Hashtable state = new Hashtable();

        try {
            state.Add("SaveVersion", SAVE_VERSION);
            state.Add("Timer", Timer.ToString().Trim().ToLower());
            state.Add("InspectionTime", InspectionTime.ToString().Trim().ToLower());
            state.Add("TitleSize", Size.ToString().Trim().ToLower());
            state.Add("TitleType", Type.ToString().Trim().ToLower());
        } catch (Exception e) {
            Debug.LogError("Failed getting settings:");
            Debug.LogException(e);
        }

        return state;
    }
    #endregion
    #endregion

    #region Cube Methods
    /// <summary>
    /// The name comes from the current Size and Type, e.g. CubeSize.Three with CubeType.Classic
    /// gives threeclassic.json, so changing either property redirects every cube save, load and
    /// delete.
    /// </summary>
    private static string CubePath() {
        string path = Size.ToString().Trim().ToLower() + Type.ToString().Trim().ToLower() + ".json";
        return Path.Combine(Application.persistentDataPath, path);
    }

    public static bool CheckCube() {
        bool result = false;

        try {
            result = File.Exists(CubePath());
        } catch (Exception e) {
            result = false;
            Debug.LogError("Checking for game failed:");
            Debug.LogException(e);
        }

        return result;
    }

    /// <summary>
    /// Skips the write when the scene cube's InspectionTime equals the configured one; otherwise it
    /// overwrites the whole file for the current Size and Type with CubeState.
    /// </summary>
    public static void SaveCube() {
        if ( mainCube.InspectionTime == InspectionTime )
        {
            Debug.Log("Don't need to save game");
            return;
        }

        string jsonEncoded = AmazonCommon.MiniJSON.jsonEncode(CubeState());
        try {
            File.WriteAllText(CubePath(), jsonEncoded);
            // Cleared only once the write succeeds; a failed write leaves IsNewCube unchanged.
            IsNewCube = false;
            Debug.Log("Settings file saved successfully!");
        } catch (Exception e) {
            Debug.LogError("Failed to save " + Size.ToString() + Type.ToString() + " cube:");
            Debug.LogException(e);
        }
    }

    public static void LoadCube() {
        // Check if file exists
        if (!CheckCube()) {
            // With no save for the current Size and Type, the scene cube and IsNewCube stay
            // untouched.
            return;
        }

        try {
            // Read json from file
            string json = File.ReadAllText(CubePath());
            Hashtable currGame = new Hashtable();
            currGame = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(json);

            // Now use data
            mainCube.TimerEnabled = Convert.ToBoolean(currGame["TimerEnabled"]);
            mainCube.TimePassed = Convert.ToSingle(currGame["TimePassed"]);
            MoveManager.forceMoveCount(Convert.ToInt32(currGame["Moves"]));
            // Rebasing the start time keeps the clock continuous: with Time.time 50 and 30 saved
            // seconds, StartTime becomes 20, so elapsed time resumes at 30.
            mainCube.StartTime = Time.time - mainCube.TimePassed;

            // CUBETTES
            ArrayList currCubettes = (ArrayList)currGame["Cubettes"];
            // The cube receives the ArrayLists decoded from the values that CubeState stored from
            // its serialize methods.
            mainCube.deserializeCubettes(currCubettes);

            // INDICIES
            ArrayList currIndicies = (ArrayList)currGame["Indicies"];
            mainCube.deserializeIndicies(currIndicies);

            IsNewCube = false;
            Debug.Log(Size.ToString() + Type.ToString() + " cube loaded successfully!");
        } catch (Exception e) {
            Debug.LogError("Failed to load " + Size.ToString() + Type.ToString() + " cube:");
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// There is no existence check; File.Delete does not throw for a missing file in an existing
    /// folder, so settings are still rewritten in that case.
    /// </summary>
    public static void DeleteCube() {
        try {
            File.Delete(CubePath());
            IsNewCube = false;
            SaveSettings();

            Debug.Log(Size.ToString() + Type.ToString() + " cube deleted successfully!");
        } catch (Exception e) {
            Debug.LogError("Failed to delete " + Size.ToString() + Type.ToString() + " cube:");
            Debug.LogException(e);
        }
    }

    #region Cube Methods
    /// <summary>
    /// Flags and numbers become lower-case strings, Cubettes and Indicies hold whatever the cube's
    /// serialize methods return, and Moves comes from MoveManager, not from the cube.
    /// </summary>
    private static Hashtable CubeState() {
        Hashtable state = new Hashtable();

        try {
            state.Add("SaveVersion", SAVE_VERSION);
            state.Add("TimerEnabled", mainCube.TimerEnabled.ToString().Trim().ToLower());
            state.Add("TimePassed", mainCube.TimePassed.ToString().Trim().ToLower());
            state.Add("Moves", MoveManager.MoveCount.ToString().Trim().ToLower());
            state.Add("Cubettes", mainCube.serializeCubettes());
            state.Add("Indicies", mainCube.serializeIndicies());
        } catch (Exception e) {
            Debug.LogError("Failed getting the cube:");
            Debug.LogException(e);
        }

        return state;
    }

    /// <summary>
    /// Reads the save for the current Size and Type without touching the scene cube. It returns an
    /// empty string when no save exists and "Free Play" when the timer was off. Read and parse
    /// errors are not caught here.
    /// </summary>
    public static string GetCubeTimeAndMoves() {
        // Check if file exists
        if (!CheckCube()) {
            return string.Empty;
        }

        // Read json from file
        string json = File.ReadAllText(CubePath());
        Hashtable currGame = new Hashtable();
        currGame = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(json);

        if (!Convert.ToBoolean(currGame["TimerEnabled"].ToString())) {
            return "Free Play";
        }

        float timePassed = float.Parse(currGame["TimePassed"].ToString());
        // Minutes and leftover seconds are truncated: 125.7 seconds gives minutes 2 and seconds 5,
        // shown as "2:05" through the {1:00} format.
        int seconds = (int)(timePassed % 60);
        int minutes = (int)(timePassed / 60);

        return "Moves: " + currGame["Moves"].ToString().Trim().ToLower() + "\n" + "Time: " + string.Format("{0}:{1:00}", minutes, seconds);
    }

    /// <summary>
    /// Assigns askedSize and askedType to the shared Size and Type before reading, so they stay
    /// changed after the call and later cube saves, loads and deletes use that pair. The output
    /// omits the labels and separates moves and time with spaces.
    /// </summary>
    public static string GetCubeTimeAndMoves(CubeSize askedSize, CubeType askedType) {
        Size = askedSize;
        Type = askedType;
        // Check if file exists
        if (!CheckCube()) {
            return string.Empty;
        }

        // Read json from file
        string json = File.ReadAllText(CubePath());
        Hashtable currGame = new Hashtable();
        currGame = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(json);

        if (!Convert.ToBoolean(currGame["TimerEnabled"].ToString())) {
            return "Free Play";
        }

        float timePassed = float.Parse(currGame["TimePassed"].ToString());
        int seconds = (int)(timePassed % 60);
        int minutes = (int)(timePassed / 60);

        return currGame["Moves"].ToString().Trim().ToLower() + "            " + string.Format("{0}:{1:00}", minutes, seconds);
    }
    #endregion
    #endregion

    #region Cube Layout
    private static string LayoutPath() {
        return Path.Combine(Application.persistentDataPath, CUBELAYOUT_FILE_NAME);
    }

    /// <summary>
    /// Same contract as CheckSettings, applied to the layout file.
    /// </summary>
    public static bool CheckLayout() {
        bool result = false;

        try {
            result = File.Exists(LayoutPath());
        } catch (Exception e) {
            result = false;
            Debug.LogError("Checking for the layout failed:");
            Debug.LogException(e);
        }

        if (result) {
            Debug.Log("Found the layout file!");
        } else {
            Debug.Log("No layout file found...");
        }

        return result;
    }

    /// <summary>
    /// Builds a default layout of 54 entries, nine per side over six sides, then saves it. The side
    /// ordinal is i / 9 rounded down, e.g. i = 20 gives ordinal 2, and the switch maps each side to
    /// one colour.
    /// </summary>
    public static void CreateLayout() {
        CubeSide side = CubeSide.Top;
        StickerColor stickerColor = StickerColor.White;
        ArrayList cubeLayout = new ArrayList();
        try {
            for (int i = 0; i < 54; i++ ) {
                side = (CubeSide)Mathf.FloorToInt(i / 9.0f);
                switch (side) {
                    case CubeSide.Top: {
                            stickerColor = StickerColor.White;
                            break;

                        }
                    case CubeSide.Left: {
                            stickerColor = StickerColor.Red;
                            break;

                        }
                    case CubeSide.Front: {
                            stickerColor = StickerColor.Blue;
                            break;

                        }
                    case CubeSide.Right: {
                            stickerColor = StickerColor.Orange;
                            break;

                        }
                    case CubeSide.Back: {
                            stickerColor = StickerColor.Green;
                            break;

                        }
                    case CubeSide.Bottom: {
                            stickerColor = StickerColor.Yellow;
                            break;

                        }

                    default: {
                            Debug.LogWarning("Entered an unkonwn side!");
                            break;
                        }

                }
                // The colour is stored as its int value, so the layout JSON holds numbers; for an
                // unmatched side the previous iteration's colour is added again.
                cubeLayout.Add((int)stickerColor);
            }
            SaveLayout(cubeLayout);
        } catch (Exception e) {
            Debug.LogError("Creating the layout file has failed:");
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Overwrites the layout file with the list, which LayoutState wraps under the Layout key.
    /// </summary>
    public static void SaveLayout(ArrayList cubeLayout) {
        string jsonEncoded = AmazonCommon.MiniJSON.jsonEncode(LayoutState(cubeLayout));
        try {
            File.WriteAllText(LayoutPath(), jsonEncoded); 
            Debug.Log("Layout file saved successfully!");
        } catch (Exception e) {
            Debug.LogError("Saving the layout file has failed:");
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// When no file exists, the default layout is created and saved first, then read back. Returns
    /// the decoded Layout list, or null when reading or decoding fails.
    /// </summary>
    public static ArrayList LoadLayout() {
        // Check if file exists
        if (!CheckLayout()) {
            CreateLayout();
        }

        try {
            // Read json from file
            string json = File.ReadAllText(LayoutPath());
            Hashtable SavedFile = new Hashtable();
            SavedFile = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(json);

            // Now use data
            if (SavedFile.ContainsKey("Timer"))
                Timer = Convert.ToBoolean(SavedFile["Timer"]);
            // Only the Layout list is returned; a Timer key, when present, has already been
            // applied to the shared setting above.
            ArrayList currLayout = (ArrayList)SavedFile["Layout"];

            Debug.Log("Layout loaded successfully!");
            return currLayout;
        } catch (Exception e) {
            Debug.LogError("Loading the settings file failed:");
            Debug.LogException(e);
        }

        return null;
    }

    /// <summary>
    /// On success the default layout is written again, so the layout file exists afterwards.
    /// </summary>
    public static void DeleteLayout() {
        // Check if saved file already exists
        if (!CheckLayout()) {
            Debug.LogError("Layout file does not exist!!");
            return;
        }
        try {
            // Delete file
            File.Delete(LayoutPath());
            Debug.Log("Layout file deleted successfully!");

            // Reset to default game
            CreateLayout();
        } catch (Exception e) {
            Debug.LogError("Deleting the layout file failed:");
            Debug.LogException(e);
        }
    }

    #region Layout State Methods
    private static Hashtable LayoutState(ArrayList cubeLayout) 
    {
        Hashtable state = new Hashtable();

        try {
            state.Add("SaveVersion", SAVE_VERSION);
            state.Add("Layout", cubeLayout);
        } catch (Exception e) {
            Debug.LogError("Failed getting layout:");
            Debug.LogException(e);
        }

        return state;
    }
    #endregion
    #endregion

    #region Old Game Settings
    /// <summary>
    /// Converts up to three legacy files (settings, a single cube save, a per-size game save) into
    /// the current format, deleting each one after conversion, then reloads the MainMenu scene. In
    /// this class it is called only from LoadSettings when the settings file is missing.
    /// </summary>
    private static void ImportOldGame() 
    {
        // Saving the current values first makes sure the settings file exists, so LoadSettings can
        // read it even when nothing is imported or an import step throws.
        SaveSettings();
        bool fileExist = false;
        Hashtable currGame;
        string json = string.Empty;
        string path = string.Empty;

        try {
            path = Path.Combine(Application.persistentDataPath, "Renmeto_Cube_Settings.txt");
            fileExist = File.Exists(path);

            if (fileExist) 
            {
                // Read json from file
                json = File.ReadAllText(path);
                currGame = new Hashtable();
                currGame = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(json);

                // Now use data
                Timer = (currGame["TimerEnabled"].ToString() == "1") ? true : false;
                InspectionTime = Convert.ToInt32(currGame["InspectionTime"].ToString());
                Size = CubeSize.Three;
                Type = CubeType.Classic;

                SaveSettings();
                File.Delete(path);
                Debug.Log("Version 2.0 Settings imported successfully!");
            }
            else
            {
                Debug.Log("Version 2.0 Settings doesn't exist.");
            }

            // ********** Cube **********
            path = Path.Combine(Application.persistentDataPath, "cubeState.json");
            fileExist = File.Exists(path);

            if (fileExist)
            {
                // Read json from file
                json = File.ReadAllText(path);
                currGame = new Hashtable();
                currGame = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(json);

                // The scene cube serves as a scratch buffer: it is reset, filled from the legacy
                // data, saved through SaveCube under the current Size and Type, then reset again.
                mainCube.Reset();

                // Now use data
                mainCube.TimerEnabled = Convert.ToBoolean(currGame["timerEnabled"].ToString().Trim().ToLower());
                mainCube.TimePassed = Convert.ToSingle(currGame["time"].ToString().Trim().ToLower());
                MoveManager.forceMoveCount(Convert.ToInt32(currGame["moves"].ToString().Trim().ToLower()));
                mainCube.StartTime = Time.time - mainCube.TimePassed;

                // CUBETTES
                ArrayList currCubettes = (ArrayList)currGame["cubetts"];
                mainCube.deserializeCubettes(currCubettes);

                // INDICIES
                ArrayList currIndicies = (ArrayList)currGame["indicies"];
                mainCube.deserializeIndicies(currIndicies);

                SaveCube();

                mainCube.Reset();
                File.Delete(path);
                Debug.Log("Version 2.0 Cube imported successfully!");
            }
            else
            {
                Debug.Log("Version 2.0 Cube doesn't exist.");
            }


            // ********** Game **********
            path = Path.Combine(Application.persistentDataPath, "gameState.json");
            fileExist = File.Exists(path);

            if (fileExist)
            {
                // Read json from file
                json = File.ReadAllText(path);
                currGame = new Hashtable();
                currGame = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(json);

                // Now use data
                Type = CubeType.Classic;

                // Covers the four legacy sizes. i is cast straight to CubeSize, so i = 3 picks the
                // member whose underlying value is 3, and cubeKey "3x3" builds keys such as
                // "3x3Moves".
                for (int i = 2; i <= 5; i++)
                {
                    string cubeKey = i.ToString() + "x" + i.ToString();

                    Size = (CubeSize)i;

                    mainCube.Reset();
                    // A Cubettes value of "0" marks a size with no saved cube, so that size is
                    // only reset.
                    if (currGame[cubeKey + "Cubettes"].ToString() != "0")
                    {
                        // Now use data
                        mainCube.TimerEnabled = Convert.ToBoolean(currGame[cubeKey + "TimerEnabled"].ToString().Trim().ToLower());
                        mainCube.TimePassed = Convert.ToSingle(currGame[cubeKey + "Time"].ToString().Trim().ToLower());
                        MoveManager.forceMoveCount(Convert.ToInt32(currGame[cubeKey + "Moves"].ToString().Trim().ToLower()));
                        mainCube.StartTime = Time.time - mainCube.TimePassed;

                        // CUBETTES
                        ArrayList currCubettes = (ArrayList)currGame[cubeKey + "Cubettes"];
                        mainCube.deserializeCubettes(currCubettes);

                        // INDICIES
                        ArrayList currIndicies = (ArrayList)currGame[cubeKey + "Indicies"];
                        mainCube.deserializeIndicies(currIndicies);

                        CubeManager.SaveCube();
                    }
                }

                Timer = Convert.ToBoolean(currGame["TimerEnabled"]);
                InspectionTime = Convert.ToInt32(currGame["InspectionTime"]);
                // An unrecognised TitleSize falls to the default label, which shares the "3x3"
                // branch and sets CubeSize.Three.
                switch (currGame["TitleSize"].ToString())
                {
                    case "2x2":
                        Size = CubeSize.Two;
                        break;
                    default:
                    case "3x3":
                        Size = CubeSize.Three;
                        break;
                    case "4x4":
                        Size = CubeSize.Four;
                        break;
                    case "5x5":
                        Size = CubeSize.Five;
                        break;
                }
                SaveSettings();

                mainCube.Reset();
                File.Delete(path);
            }
            else
            {
                Debug.Log("Version 2.1 Game doesn't exist.");
            }

            Debug.Log("Import finished, reloading main menu...");
            // The reload runs only if every step above completed; an exception skips the remaining
            // imports and the scene load.
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        } catch (Exception e) {
            Debug.LogError("Failed importing old saves:");
            Debug.LogException(e);
        }

    }
    #endregion
}
