/*
 * Builds and runs an interactive cube puzzle made of Cubette child objects. Init creates the
 * pieces on a size×size×size grid, and cIndices records which cubettes entry sits at each grid
 * cell. Update runs, each frame, the solved camera spin, the inspection countdown, the random
 * shuffle and a state machine that turns whole cubes or single slices from drag input. A turn
 * reparents the moving pieces under sliceRotater, animates it through a drag state and AutoTurn,
 * and EndSliceRotate hands them back and checks the faces. RotateIndices keeps cIndices in step
 * with every committed quarter turn, and the serialize methods copy cIndices and each piece's
 * transform to and from ArrayLists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Cube : MonoBehaviour 
{
	/// <summary>
	/// Init multiplies these by size: a normal size 3 cube gets pad 0.033, a Crazy one 0.33.
	/// </summary>
	const float CUBE_PAD = 0.011f;
	const float CRAZY_CUBE_PAD = 0.11f;
	/// <summary>
	/// Seconds for one programmatic quarter turn; Rotate scales it by 2.5 when slow and by 5 for
	/// SolveCube.
	/// </summary>
	const float AUTO_ROT_TIME = 0.05f;
	/// <summary>
	/// The shuffle yaw starts at CAM_SHUFFLE_ROTS*size*360 degrees, so 540 for size 3, and eases
	/// linearly to 0.
	/// </summary>
	const float CAM_SHUFFLE_ROTS = 0.5f;
	/// <summary>
	/// The shuffle lasts SHUFFLE_TIME*size seconds (2.4 s for size 3); Update also uses it to scale
	/// drag pixels into a turn angle.
	/// </summary>
	const float SHUFFLE_TIME = 0.8f;

	public CubeType type;
	public CubeSize cubeSize = CubeSize.Three;

	[NonSerialized] 
	public int size;
	
	[NonSerialized] 
	public float pad;
	
	/// <summary>
	/// The list order is fixed at Init; cIndices stores positions in this list and
	/// serializeCubettes writes in this order.
	/// </summary>
	List<Cubette> cubettes;

	/// <summary>
	/// Whole seconds left in the inspection countdown; 0 ends inspection on the first frame the
	/// countdown runs.
	/// </summary>
	public int InspectionTime = 10;
	
	/// <summary>
	/// cIndices[x,y,z] holds the cubettes index of the piece now at that grid cell, or -1 for a
	/// cell with no piece (the hidden interior, or the Crazy centre).
	/// </summary>
	short[,,] cIndices;
	
	/// <summary>
	/// Pieces being turned are reparented under this child transform, which is then rotated as one.
	/// </summary>
	Transform sliceRotater;

	/// <summary>
	/// Hit-test planes for slice dragging; never created for DemoCube, so they stay null there.
	/// </summary>
	FacePlane xPlane;
	FacePlane yPlane;
	FacePlane zPlane;

	/// <summary>
	/// turnData holds the axis, slice and screen direction of the turn being dragged; autoTurnData
	/// drives the interpolation from startAngle to target over turnTime.
	/// </summary>
	TurnData turnData;
	AutoTurnData autoTurnData;
	protected CubeState state;

	/// <summary>
	/// Records which drag started a whole-cube turn during inspection (1 or 2), so the end check
	/// watches that same drag; -1 when none.
	/// </summary>
	int numOfFingers = -1;
	/// <summary>
	/// Carries the fraction of a second between frames of the inspection countdown.
	/// </summary>
	float inspectionElapsed;
	float startTime;

	float timePassed;
	
	bool timerEnabled = true;

	bool isSolved = false;
	bool isInspecting = false;
	bool isInputLocked = false;

	public CubeState State {
		get {
			return state;
		}
	}

	public float InspectElapsed {
		get {
			return inspectionElapsed;
		}
	}

	public bool TimerEnabled {
		get {
			return timerEnabled;
		}
		set {
			timerEnabled = value;
		}
	}

	public float StartTime {
		get {
			return startTime;
		}
		set {
			startTime = value;
		}
	}
	
	public float TimePassed {
		get {
			return timePassed;
		}
		set {
			timePassed = value;
		}
	}

	public bool IsSolved {
		get {
			return isSolved;
		}
		set {
			isSolved = value;
		}
	}

	bool isShuffling = true;

	public bool IsShuffling {
		get {
			return isShuffling;
		}
	}

	public bool IsInspecting {
		get {
			return isInspecting;
		}
	}

	public bool IsInputLocked {
		get {
			return isInputLocked;
		}
		set {
			isInputLocked = value;
		}
	}

	float shuffleElapsed;
	CameraMove camMove;
	bool shouldDetectFirstTouch;
	/// <summary>
	/// Counts random shuffle moves; logged when the shuffle ends.
	/// </summary>
	int temp;

	protected virtual void Start() 
	{
		size = (int)CubeManager.Size;
		cubeSize = CubeManager.Size;
		type = CubeManager.Type;
		// A cube is new exactly when CheckCube returns false.
		CubeManager.IsNewCube = CubeManager.CheckCube() ? false : true;
		if(type != CubeType.None)
		{
			Init();

			// PictureCube and SolveCube start in inspection with input open and no shuffle,
			// whatever Init chose.
			if(GetType() == typeof(PictureCube) || GetType() == typeof(SolveCube))
			{
				isSolved = false;
				isShuffling = false;
				isInspecting = true;
				isInputLocked = false;
			}
		}

		// Made after Init, so Update and Rotate always find it once Start has run.
		createSliceRotator();
	}

	void createSliceRotator()
	{
		sliceRotater = new GameObject("_SliceRotater").GetComponent<Transform>();
		sliceRotater.parent = transform;
		sliceRotater.localPosition = Vector3.zero;
		sliceRotater.localRotation = Quaternion.identity;
	}

	public void Init()
	{
		// Only new cubes other than DemoCube are shuffled.
		isShuffling = GetType() != typeof(DemoCube) && CubeManager.IsNewCube;

		// Camera Shuffle
		if(GetType () != typeof(DemoCube) && GetType() != typeof(PictureCube) && GetType() != typeof(SolveCube)) {
			// Only cube types other than DemoCube, PictureCube and SolveCube look up camMove;
			// Update's solved and shuffle branches rely on it.
			camMove = Camera.main.GetComponent<CameraMove>();
			if ( camMove == null ) {
				Debug.LogError("CameraMove could not be found on main camera!");
			}

			// A saved cube hands the camera to the player at once; a new one keeps it automatic
			// during the shuffle.
			if(CubeManager.CheckCube())
				camMove.controlMode = CameraMove.ControlMode.Manual;
			else
				camMove.controlMode = CameraMove.ControlMode.Automatic;
		}

		pad = size * ((type == CubeType.Crazy) ? CRAZY_CUBE_PAD : CUBE_PAD);
		cubettes = new List<Cubette>();
		cIndices = new short[ size, size, size ];			// Indices.
		
		// Fill in indices with "-1".
		for ( int x = 0; x < size; x++ ) {
			for ( int y = 0; y < size; y++ ) {
				for ( int z = 0; z < size; z++ ) {
					cIndices[ x, y, z ] = -1;
				}
			}
		}

		// One table serves all three axes because the layout is symmetric.
		float[] adjPos = new float[ size ];					// Adjusted positions for child locations.
		for ( int i = 0; i < size; i++ ) {
			adjPos[i] = GetCubettePos( i );					// Position the child.
		}

		// Size 3 with pad 0.033 gives 1/3*0.967 ≈ 0.322.
		float scale = 1f / size * (1f - pad);				// Scale of children.
        Cubette cubettePrefab = LoadCubette();				// Load child.
		
		// Cube Core.
		if ( type != CubeType.Crazy ) {																// Crazy has no core!
			// The core sits at the centre with grid position (-1,-1,-1), outside cIndices, and is
			// not added to cubettes, so slice turns never select it; whole-cube turns still carry
			// it because they reparent every child.
			Cubette c = GameObject.Instantiate(cubettePrefab,Vector3.zero,Quaternion.identity) as Cubette;
			c.name = "CubeCore";																	// Rename
			c.Init(this, Vector3.one * -1, 0.7f, false, true);
			c.transform.parent = transform;
			c.transform.localPosition = Vector3.zero;
			c.transform.localRotation = Quaternion.identity;
		}
		
		// Instantiate Rest of Cubettes.
		for ( int x = 0; x < size; x++ ) {
			for ( int y = 0; y < size; y++ ) {
				for ( int z = 0; z < size; z++ ) {
					
					// Non-Crazy cubes skip cells that touch no outer face: size 3 keeps 26 pieces,
					// size 2 skips none and keeps 8. Crazy cubes of odd size skip only the exact
					// centre; even Crazy sizes keep every cell, e.g. 64 for size 4.
					if ( type != CubeType.Crazy ) {
						// Collapse into a core, but make Crazy a normal cube.
						if ( x > 0 && x < size-1 && y > 0 && y < size-1 && z > 0 && z < size-1 ) continue;
					} else if (size%2==1){
						// Crazy Cubettes
						int half = size /2;
						if(x==half && y==half && z==half) continue;
					}


					// Placement uses (x,y,z) directly, but the grid index is (x, size-1-y,
					// size-1-z), so grid y and z run opposite to local y and z; for size 3 the
					// local cell (1,2,2) is grid cell (1,0,0).
					Vector3 localPosition = new Vector3( adjPos[ x ], adjPos[ y ], adjPos[ z ] );
					// True for one piece only, the one at local cell (size/2, size-1, size/2).
					bool needShareTexture = (x == z && x == size/2 && y == size-1) ? true : false;

					// Instantiate, init, put into hierarchy.
					Cubette c = GameObject.Instantiate(cubettePrefab,Vector3.zero,Quaternion.identity) as Cubette;
					c.Init(this, new Vector3(x,size-1-y,size-1-z), scale, needShareTexture, false);
					c.transform.parent = transform;
					c.transform.localPosition = localPosition;
					c.transform.localRotation = Quaternion.identity;
					
					// Add to list, indice list
					Vector3 p = new Vector3(x,size-1-y,size-1-z);
					// Count is read before Add, so the name suffix equals the list index stored in
					// cIndices.
					c.name = "Cubette"+cubettes.Count;				// Rename.
					cubettes.Add( c );
					// The float components hold whole numbers, so the int casts are exact.
					cIndices[ (int)p.x, (int)p.y, (int)p.z ] = (short)(cubettes.Count - 1);
				}
			}
		}

		// FacePlanes for Finger-Based Rotation
		if(GetType() != typeof(DemoCube)){
			// The cube spans -0.5..0.5 locally; each plane gets a corner v0 and two adjacent
			// corners, giving the x=-0.5, y=+0.5 and z=+0.5 faces.
			Vector3 tl = new Vector3(-0.5f, 0.5f, 0.5f);
			Vector3 tr = new Vector3(0.5f, 0.5f, 0.5f);
			Vector3 bl = new Vector3(-0.5f, -0.5f, 0.5f);
			Vector3 dl = new Vector3(-0.5f, 0.5f, -0.5f);
			// These are root objects, not children of the cube, so destroy removes them
			// separately.
			xPlane = (new GameObject("_xPlane")).AddComponent<FacePlane>().Init(tl, bl, dl, Axis.X);
			yPlane = (new GameObject("_yPlane")).AddComponent<FacePlane>().Init(tl, tr, dl, Axis.Y);
			zPlane = (new GameObject("_zPlane")).AddComponent<FacePlane>().Init(tl, tr, bl, Axis.Z);
		}

		// Finish by initializing all other data
		turnData = new TurnData();
		autoTurnData = new AutoTurnData();

		// Inspection Enabled
		if(GetType() != typeof(DemoCube) && CubeManager.IsNewCube) {
			TimerEnabled = CubeManager.Timer;
			if(CubeManager.Timer) {
				InspectionTime = CubeManager.InspectionTime;
			}
			else {
				InspectionTime = 0;
			}
		}

		// Prepare Cube for Play
		if(CubeManager.CheckCube() && GetType() != typeof(PictureCube) && GetType() != typeof(SolveCube))
			CubeManager.LoadCube();
	}
	
	public void Reset()
	{
		// destroy queues the children for removal at end of frame, so they still exist while Start
		// rebuilds the cube. Start creates the new slice rotater.
		destroy();
		// Start does not clear these two, so a rebuilt cube would otherwise start solved or
		// mid-shuffle.
		isSolved = false;
		shuffleElapsed = 0;
		Start();
	}
	
	private void destroy(){
		// Destroy current children
		Transform gameObject = transform;
		// Destroy takes effect later, so childCount stays fixed and the index reaches every child.
		for(int i=0; i < gameObject.childCount; i++) {
			Destroy (gameObject.GetChild(i).gameObject);
		}
		// The face planes are root objects that Init makes anew.
		if(xPlane != null) {
			Destroy(xPlane.gameObject);
			Destroy(yPlane.gameObject);
			Destroy(zPlane.gameObject);
		}
	}

	/// <summary>
	/// Picks a prefab from Resources by cube type. WoodNew, Fruit and Neon also get a size-specific
	/// material set on the prefab's renderer. Picture keeps the Classic prefab unless picture.jpg
	/// decodes to a 1024×512 texture.
	/// </summary>
	protected virtual Cubette LoadCubette()
	{
		string preFile = "Cubettes/Cubette";
		string mtlFile = "Cubettes/Materials/";

		Cubette cubettePrefab;

		switch (type) {
		case CubeType.Classic:
		// Crazy shares the Classic prefab; it differs only in pad and piece layout.
		case CubeType.Crazy:
			preFile += "Classic";
			break;
		case CubeType.WoodNew:
			preFile += "WoodNew";
			mtlFile += "WoodNew";
			break;
		case CubeType.IconNew:
			preFile += "IconNew";
			break;
		case CubeType.Fruit:
			preFile += "Fruit";
			mtlFile += "Fruit";
			break;
		case CubeType.Neon:
			preFile += "Neon";
			mtlFile += "Neon";
			break;
		case CubeType.Diamond:
			preFile += "Diamond";
			break;
		case CubeType.Picture:
			preFile += "Picture";
			mtlFile += "Picture";
			break;
		default:
			Debug.LogError("Unknown cube type in LoadCubette()!");
			break;
		}
		
		GameObject gameObject = Resources.Load(preFile) as GameObject;
		// For these types the material path gains a size suffix, e.g. WoodNew at size 4 loads
		// "Cubettes/Materials/WoodNew4x4".
		if (mtlFile.Contains("WoodNew") || mtlFile.Contains("Fruit") || mtlFile.Contains("Neon"))
		{
			// size was taken from CubeManager.Size by an int cast, so casting back recovers the
			// same enum value.
			switch ((CubeSize)size) {
			case 	CubeSize.Two:
				mtlFile += "2x2";
				break;
			case 	CubeSize.Three:
				mtlFile += "3x3";
				break;
			case 	CubeSize.Four:
				mtlFile += "4x4";
				break;
			case 	CubeSize.Five:
				mtlFile += "5x5";
				break;
			default:
				Debug.LogError("Unknown cube size in LoadCubette()!");
				break;
			}

			gameObject.GetComponent<MeshRenderer>().material = Resources.Load(mtlFile) as Material;
		}			
		else if (mtlFile.Contains("Picture"))
		{
			
			// The Classic prefab is the default; it is replaced below only if the picture passes
			// both checks.
			gameObject = Resources.Load("Cubettes/CubetteClassic") as GameObject;
			
			if ( System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "picture.jpg")) ) {
				
				byte[] readBinary = System.IO.File.ReadAllBytes(System.IO.Path.Combine(Application.persistentDataPath, "picture.jpg")); // load file into buffer
				Texture2D texture = null;
				
				// Files of 8192 bytes or less are not decoded, and the texture stays null.
				if(readBinary != null && readBinary.Length > 8192) { // only try to create a texture if the file is bigger than 8k
					// The 2×2 size is only a starting value; LoadImage resizes the texture to the
					// image.
					texture = new Texture2D(2,2,TextureFormat.RGB24,false);
					texture.LoadImage(readBinary); // converts stored .jpg buffer to texture
					texture.anisoLevel = 4; // 4x anisotropic filtering
					texture.wrapMode = TextureWrapMode.Clamp;
					texture.Apply();
				}
				else
					readBinary = null;

				// Only a 1024×512 image goes onto the Picture material's "_Sticker" slot; any
				// other decoded texture is destroyed and the Classic prefab stays.
				if ( texture != null && texture.width == 1024 && texture.height == 512)
				{
					gameObject = Resources.Load(preFile) as GameObject;
					gameObject.GetComponent<MeshRenderer>().material = Resources.Load(mtlFile) as Material;
					gameObject.GetComponent<MeshRenderer>().sharedMaterial.SetTexture("_Sticker",texture);
				}
				else if (texture != null)
					Destroy(texture);
			}
		}

		// Init instantiates copies of the component returned here.
		cubettePrefab = gameObject.GetComponent<Cubette>();

		return cubettePrefab;
	}

	/// <summary>
	/// Evenly spaces cells across the unit cube, then pushes each outward by pad in proportion to
	/// its distance from the centre. Size 3, pad 0.033: pos=1/3 and d=-1/3; i=0 gives -1/3 -
	/// (1/6)*0.033 ≈ -0.3388, i=1 gives 0, and i=2 gives ≈ 0.3388.
	/// </summary>
	private float GetCubettePos( int i ) {
		float pos = 1f / size;
		float d = -( ( size - 1 ) * ( pos / 2f ) );
		float next = d + i * pos;
		float adjustAmount = -( next / d ) * ( pos / 2f );						// Padding between each child.
		return next + ( adjustAmount * pad );									// Adjustment.
	}

	protected virtual void Update() 
	{
		// Solved: spin the camera
		if(isSolved) {
			// Solved cubes spin the camera at 20 degrees per second.
			if(camMove.controlMode == CameraMove.ControlMode.Manual)
				camMove.controlMode = CameraMove.ControlMode.Automatic;
			camMove.yawOffset += Time.deltaTime * 20f;
		}
		// Inspection Timer
		else if(isInspecting && GetType () != typeof(PictureCube) && GetType() != typeof(SolveCube)) {
			if(InspectionTime > 0) {
				inspectionElapsed += Time.deltaTime;
				// The leftover fraction is carried over, so InspectionTime 10 ends after ten whole
				// seconds of frames.
				if (inspectionElapsed >= 1f) {
					inspectionElapsed -= 1f;
					InspectionTime--;
					if(InspectionTime <= 0) {
						isInspecting = false;
						// Marks the start of solve timing once inspection ends.
						startTime = Time.time;
					}
				}
			}
			else {
				isInspecting = false;
				startTime = Time.time;
			}
		}
		// Camera Shuffle
		else if(isShuffling) {
			shuffleElapsed += Time.deltaTime;
			// cSpeedLerp runs from 1 to 0 over the shuffle time; for size 3 the yaw falls from 540
			// to 0 in 2.4 s.
			float cSpeedLerp = 1 - (shuffleElapsed / (SHUFFLE_TIME*size));
			camMove.yawOffset = (cSpeedLerp) * (CAM_SHUFFLE_ROTS*size) * 360;

			// A new random move starts only after the previous one has finished, and none starts
			// once fewer than AUTO_ROT_TIME seconds remain, so the last one can end in time.
			if(state == CubeState.Normal) {
				if(shuffleElapsed >= size*SHUFFLE_TIME) {
					state = CubeState.Normal;
					isShuffling = false;
					camMove.yawOffset = 0;
					camMove.controlMode = CameraMove.ControlMode.Manual;
					isInspecting = true;
					Debug.Log("SHUFFLED: " + temp);
				}
				else if((shuffleElapsed)+AUTO_ROT_TIME < size*SHUFFLE_TIME) {
					MoveData move = new MoveData();
					// Random.Range with ints excludes the upper bound: axis is 0..2 and slice is
					// 0..size-1, so the shuffle never makes a whole-cube (-1) turn.
					move.axis = (Axis)UnityEngine.Random.Range(0, 3);
					move.sliceIndex = UnityEngine.Random.Range(0,size);
					move.inverse = UnityEngine.Random.value > 0.5f;
					Rotate(move);
					temp++;
				}
			}
		}

		switch(state) {
		case CubeState.Normal:	
			// These cases take no drag input.
			if(isShuffling || isSolved || GetType() == typeof(DemoCube) || GetType() == typeof(SolveCube)) 
				break;
			if(isInputLocked) {
				break;
			}

			if(GetType() == typeof(PictureCube)) 
			{
				// Screen y counts up from the bottom, so drags starting in the lower half are
				// ignored, and the rest of Update is skipped that frame.
				if(PointInput.start.y < Screen.height*0.5f)
					return;
			}

			bool hasInput = false;

			// Check for dragging.
			if(!isInspecting) 
			{
				// The primary drag starts a slice turn on the first plane its ray hits, tried in
				// the order x, y, z; the secondary drag starts a whole-cube turn.
				if ( PointInput.isDrag1 ) {
					
					Vector2 snapPoint = Vector2.zero;
					Ray ray = Camera.main.ScreenPointToRay(PointInput.start);
					if ( GetIntersection( ray, xPlane, out snapPoint ) ) {
						StartSliceRotate(xPlane, snapPoint, Axis.X );
					} else if( GetIntersection( ray, yPlane, out snapPoint ) ) {
						StartSliceRotate(yPlane, snapPoint, Axis.Y );
					} else if( GetIntersection( ray, zPlane, out snapPoint ) ) {
						StartSliceRotate(zPlane, snapPoint, Axis.Z );
					}
				}
				hasInput = PointInput.isDrag2;			// If right mouse button.
			} 
			else 
			{
				// During inspection either drag turns only the whole cube, never a single slice.
				if (PointInput.isDrag1)
				{
					numOfFingers = 1;
				} 
				else if (PointInput.isDrag2)
				{
					numOfFingers = 2;
				}
				else
				{
					numOfFingers = -1;
				}

				hasInput = numOfFingers != -1;
			}
			
			if ( hasInput ) {
				// Walking backwards keeps the remaining indices valid while children leave.
				for ( int i = transform.childCount-1; i >= 0 ; i-- ) {
					transform.GetChild(i).parent = sliceRotater;
				}

				Vector2 drag = PointInput.drag;
				Vector2 start = PointInput.start;
				
				// A mostly horizontal drag turns about Y; a vertical drag turns about X on the
				// left half of the screen and about Z on the right half.
				if ( Mathf.Abs( drag.x ) > Mathf.Abs( drag.y ) ) {
					turnData.axis = Axis.Y;
					turnData.rotVec = Vector2.right * -1;
				} else if ( start.x < Screen.width / 2 ) {
					turnData.axis = Axis.X;
					turnData.rotVec = Vector2.up * -1;
				} else {
					turnData.axis = Axis.Z;
					turnData.rotVec = Vector2.up * -1;
				}

				state = CubeState.TurningDrag;
			}

			break;
		case CubeState.TurningDrag:
		case CubeState.SliceTurnDrag:
			
			// Update slice rotation.
			Vector2 dr = PointInput.drag;
			// The angle is the drag projected onto rotVec, scaled by SHUFFLE_TIME, divided by
			// PixelScale and by 4: a 100 px drag along rotVec at PixelScale 1 gives 20 degrees.
			// dotcalcSelf is 1 for any nonzero rotVec.
			Vector2 rotVecNormalized = turnData.rotVec.normalized;
			float dotcalc = Vector2.Dot( dr * SHUFFLE_TIME, rotVecNormalized );
			float dotcalcSelf = Vector2.Dot( rotVecNormalized, rotVecNormalized );
			float RotDotCalc = (dotcalc / dotcalcSelf);
			turnData.angle = RotDotCalc / iOSHelper.PixelScale / 4;
			
			turnData.angle = Mathf.Clamp(turnData.angle,-90f,90f);
			Vector3 r = Vector3.zero;
			// Axis values double as Vector3 component indices 0..2.
			r[(int)turnData.axis] = 1f;
			sliceRotater.localRotation = (Quaternion.AngleAxis(turnData.angle, r));

			// Check to see whether we're done either dragging or dragging one finger.
			bool endRotCond = false;
			// In inspection the turn ends when its tracked drag is released; otherwise a slice
			// turn ends on release of the primary drag and a whole-cube turn on release of the
			// secondary.
			if ( isInspecting ) {
				bool cond2 = false;
				if ( numOfFingers == 1 ) {
					cond2 = PointInput.isDrag1;
				} else if ( numOfFingers == 2 ) {
					cond2 = PointInput.isDrag2;
				}
				endRotCond = state == CubeState.TurningDrag && !cond2;
			} else {
				endRotCond = (state == CubeState.SliceTurnDrag && !PointInput.isDrag1)
				|| (state == CubeState.TurningDrag && !PointInput.isDrag2);
			}
			
			if ( endRotCond ) {
				float dragSpeed = (PointInput.move).magnitude / iOSHelper.PixelScale / 4;
				Debug.Log("dragSpeed = " + dragSpeed + " | turnData.angle = " + turnData.angle);
				// The flick adds twice the last frame's drag speed in the angle's direction, and
				// exactly 0 counts as negative. Angle 30 with speed 6 projects to 42 and snaps to
				// 90; with speed 0 it falls back to 0.
				float projAngle = turnData.angle + dragSpeed * ((turnData.angle>0)?2:-2);
				if(projAngle >= 40) {
					autoTurnData.target = 90;
				}
				else if(projAngle <= -40) {
					autoTurnData.target = -90;
				}
				else {
					autoTurnData.target = 0;
				}

				// A faster flick gives a shorter turn, from 0.25 s down to at least 0.1 s. It is then
				// shortened by the part of the turn already dragged, so a drag at 90° finishes
				// instantly.
				float turnTime = Mathf.Max(0.25f - dragSpeed/160,0.1f);
				// Speed 8 gives 0.2 s; at a dragged angle of 45 that becomes 0.1 s.
				turnTime *= (1-Mathf.Abs(turnData.angle)/90) ;

				autoTurnData.axis = turnData.axis;
				autoTurnData.elapsed = 0;
				autoTurnData.turnTime = turnTime;
				autoTurnData.startAngle = turnData.angle;

				// Only a committed ±90 turn records a move and updates cIndices; a snap back to 0
				// leaves the grid as it was.
				if(autoTurnData.target != 0) {
					 bool inverse = autoTurnData.target < 0;
					if(state == CubeState.SliceTurnDrag) {
						MoveManager.AddMove(turnData.axis, turnData.sliceIndex, inverse);
						RotateIndices(inverse);
					}
					else {
						MoveManager.AddMove(turnData.axis, -1, inverse);
						// A whole-cube turn rotates every slice in turn through
						// turnData.sliceIndex, which ends at size-1.
						for ( int i = 0; i < size; i++ ) {
							turnData.sliceIndex = i;
							RotateIndices(inverse);
						}
					}
				}
				state = CubeState.AutoTurn;
			}
			else {
				break;
			}

			// Falls through so the turn starts animating in the same frame the drag ends.
			goto case CubeState.AutoTurn;
		case CubeState.AutoTurn:
			autoTurnData.elapsed += Time.deltaTime;
			// With turnTime 0 this test fails at once and the turn completes on the first frame.
			if(autoTurnData.elapsed < autoTurnData.turnTime) {
				float lerp = autoTurnData.elapsed/autoTurnData.turnTime;
				float angle = Mathf.Lerp(autoTurnData.startAngle, autoTurnData.target,lerp);
				Vector3 euler = Vector3.zero;
				euler[(int)autoTurnData.axis] = angle;
				sliceRotater.localRotation = Quaternion.Euler(euler);
			}
			else {
				Vector3 euler = Vector3.zero;
				euler[(int)autoTurnData.axis] = autoTurnData.target;
				// Snapping to the exact target keeps any float error from building up on the
				// pieces.
				sliceRotater.localRotation = Quaternion.Euler(euler);				
				EndSliceRotate();
			}
			break;
		}
	}

	/// <summary>
	/// Starts an animated quarter turn without touch input; sliceIndex -1 turns the whole cube. It
	/// only logs when called mid-turn and then goes on. cIndices is updated before the animation,
	/// so grid lookups already show the result.
	/// </summary>
	public void Rotate(MoveData move, bool slow = false)
	{
		if(state != CubeState.Normal)
			Debug.LogError("Cube.Rotate() was called while rotating!");
			
		if(move.sliceIndex != -1) {
			short sIndex = -1;
			for (int i = 0; i < size; i++) {
				for (int j = 0; j < size; j++) {
					switch(move.axis) {
					case (Axis.X):
						sIndex = cIndices[move.sliceIndex, i, j];
						break;
					case (Axis.Y):
						sIndex = cIndices[i, move.sliceIndex, j];
						break;
					case (Axis.Z):
						sIndex = cIndices[i, j, move.sliceIndex];
						break;
					}
					
					if (sIndex != -1) {					// Assign children to rotator slice.
						cubettes[sIndex].transform.parent = sliceRotater;
					}
				}
			}
		} else {
			for ( int i = transform.childCount-1; i >= 0 ; i-- ) {
				transform.GetChild(i).parent = sliceRotater;
			}
		}

		turnData.axis = move.axis;
		autoTurnData.axis = turnData.axis;
		autoTurnData.startAngle = 0;
		autoTurnData.target = (move.inverse)?-90:90;
				
		autoTurnData.elapsed = 0;
		autoTurnData.turnTime = AUTO_ROT_TIME*((slow)?2.5f:1);
		if(GetType() == typeof( SolveCube))
			autoTurnData.turnTime *= 5;
		
		if(move.sliceIndex != -1) {
			turnData.sliceIndex = move.sliceIndex;
			RotateIndices(move.inverse);
		} else {
			for ( int i = 0; i < size; i++ ) {
				turnData.sliceIndex = i;
				RotateIndices(move.inverse);
			}
		}
		state = CubeState.AutoTurn;
	}
	
	/// <summary>
	/// Copies one slice of cIndices, then writes each entry to the cell it reaches after a quarter
	/// turn. Grid y and z run opposite to local y and z, so local turns about Y and Z reverse sense
	/// in grid space, which is why X uses right but Y and Z use down and back. Size 3, axis X,
	/// slice 0: cell (0,0,0) centres to (-1,-1,-1), rotates to (-1,1,-1) and lands at (0,2,0).
	/// </summary>
	private void RotateIndices(bool inverse) {
		int SI = turnData.sliceIndex;
		short[,] tempIndices = new short[size, size];
		
		// Copy current indicies into temporary array along desired slice.
		for ( int i = 0; i < size; i++ ) {
			for ( int j = 0; j < size; j++ ) {
				short index = -1;
				if ( turnData.axis == (Axis.X) ) {
					index = cIndices[SI, i, j];
				}
				if ( turnData.axis == Axis.Y ) {
					index = cIndices[i, SI, j];
				}
				if ( turnData.axis == Axis.Z ) {
					index = cIndices[i, j, SI];
				}
				tempIndices[ i, j ] = index;
			}
		}
		
		// Copy back indices in rotated order, rotate vectors from new array into main according to quaternion.
		Vector3 rot = Vector3.zero;
		if ( turnData.axis == (Axis.X) ) {
			rot = Vector3.right;
		}
		if ( turnData.axis == Axis.Y ) {
			rot = Vector3.down;
		}
		if ( turnData.axis == Axis.Z ) {
			rot = Vector3.back;
		}
		if(inverse) {
			rot *= -1;
		}
		Quaternion qRot = Quaternion.AngleAxis(90,rot);

		for ( int i = 0; i < size; i++ ) {
			for ( int j = 0; j < size; j++ ) {
				Vector3 index = Vector3.zero;
				if ( turnData.axis == (Axis.X) ) {
					index = new Vector3(SI,i,j);
				}
				if ( turnData.axis == Axis.Y ) {
					index = new Vector3(i,SI,j);
				}
				if ( turnData.axis == Axis.Z ) {
					index = new Vector3(i,j,SI);
				}
				
				// Size 3 gives half = -1, so indices 0..2 become -1..1 around the centre before
				// rotating; RoundToInt then removes float error.
				float half = -((this.size - 1f)/2f);
				index += Vector3.one * half;
				index = qRot * index;							// Apply Quaternion rotation.
				index -= Vector3.one * half;
				
				int x = Mathf.RoundToInt(index.x);
				int y = Mathf.RoundToInt(index.y);
				int z = Mathf.RoundToInt(index.z);
				
				cIndices[x, y, z] = tempIndices[ i, j ];
			}
		}
	}
	
	private void EndSliceRotate() {
		// Reparenting keeps world transforms, so each piece's local rotation now includes the
		// finished turn.
		for ( int i = sliceRotater.childCount-1; i >= 0 ; i-- ) {
			sliceRotater.GetChild(i).parent = transform;
		}
		sliceRotater.localRotation = Quaternion.identity;
		state = CubeState.Normal;
		
		// The solve check runs only for the main playable type and never during the shuffle.
		if(GetType() != typeof(DemoCube) && GetType() != typeof(PictureCube) && GetType() != typeof(SolveCube) && !isShuffling && CheckIfSolved())
			isSolved = true;
	}

	// Intersects the ray, taken into the cube's local space, with the plane through v0, v1 and v2.
	// point is (u, v) with the hit at v0 + (v1-v0)*u + (v2-v0)*v; true when both lie in 0..1.
	private bool GetIntersection(Ray ray, FacePlane plane, out Vector2 point) {
		point = Vector2.zero;
		if(plane.state == FacePlane.State.Disabled)
			return false;

		// Both points are taken into local space, so the plane corners apply directly and the
		// cube's own scale is accounted for.
		Vector3 origin = transform.InverseTransformPoint(ray.origin);
		Vector3 dir = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
		Vector3 e1 = plane.v1 - plane.v0;
		Vector3 e2 = plane.v2 - plane.v0;
		Vector3 normal = Vector3.Cross(e1, e2);
		float denom = Vector3.Dot(dir, normal);
		// A ray parallel to the plane gives no hit.
		if(Mathf.Abs(denom) < 1e-6f)
			return false;

		Vector3 w = origin + dir * (Vector3.Dot(plane.v0 - origin, normal) / denom) - plane.v0;
		float d11 = Vector3.Dot(e1, e1), d12 = Vector3.Dot(e1, e2), d22 = Vector3.Dot(e2, e2);
		float w1 = Vector3.Dot(w, e1), w2 = Vector3.Dot(w, e2);
		// Solves the 2×2 equations for (u,v) against the two edges, so the edges need not be
		// perpendicular.
		float det = d11 * d22 - d12 * d12;
		point = new Vector2((d22 * w1 - d12 * w2) / det, (d11 * w2 - d12 * w1) / det);
		return point.x >= 0f && point.x <= 1f && point.y >= 0f && point.y <= 1f;
	}

	private void StartSliceRotate(FacePlane p, Vector2 st, Axis axis) {
		// Snaps (u,v) to the centre of the touched cell: size 3 with u=0.4 gives 1.2, then cell 1,
		// then 1.5/3 = 0.5.
		st *= (float)size;								// Get normalized coords local to board.
		st = new Vector2((int)st.x + 0.5f,(int)st.y + 0.5f);
		st = st / (float)size;
		
		Vector3 localPoint = p.v0 + (p.v1 - p.v0)*st.x+(p.v2-p.v0)*st.y;
		
		// Two in-plane directions, one cell long, are projected to the screen; the one more
		// closely lined up with the drag picks the turn axis, and the other coordinate picks the
		// slice.
		Vector3 invDrag = localPoint + ((axis == Axis.X)?Vector3.up:Vector3.left)/(float)size;
		Vector3 invDrag2 = localPoint + ((axis == Axis.Z)?Vector3.up:Vector3.forward)/(float)size;
		
		Vector2 origPos = Camera.main.WorldToScreenPoint(localPoint);
		Vector2 rot1 = (Vector2)Camera.main.WorldToScreenPoint(invDrag)-origPos;
		Vector2 rot2 = (Vector2)Camera.main.WorldToScreenPoint(invDrag2)-origPos;
		
		rot1.Normalize(); rot2.Normalize();
		Vector2 dr = PointInput.drag.normalized;
		
		if ( Mathf.Abs( Vector2.Dot( rot1, dr ) ) > Mathf.Abs( Vector2.Dot( rot2, dr ) ) ) {
			turnData.rotVec = rot1;
			turnData.axis = (axis == Axis.Z)?( Axis.Y ):( Axis.Z );
			// st.y is a cell centre, so this yields that cell's whole index, e.g. 0.5*3 → 1.
			turnData.sliceIndex = (int)(st.y*size);
		} else {
			turnData.rotVec = rot2;
			turnData.axis = (axis == Axis.X)?( Axis.Y ):( Axis.X );
			turnData.sliceIndex = (int)(st.x*size);
		}
		
		// Update takes the angle from the drag projected on rotVec, so these flips set which drag
		// direction gives a positive angle for each plane and axis.
		if ( ( axis == Axis.Z ) || ( axis == Axis.X && turnData.axis == Axis.Z ) )
			turnData.rotVec *= -1;
		
		// Planes in the Inverse state flip the direction once more.
		if(p.state == FacePlane.State.Inverse) {
			turnData.rotVec *= -1;
		}
		
		// for each child...
		short sIndex = -1;
		for ( int i = 0; i < size; i++ ) {
			for ( int j = 0; j < size; j++ ) {
				switch(turnData.axis) {
				case Axis.X:
					sIndex = cIndices[turnData.sliceIndex, i, j];
					break;
				case Axis.Y:
					sIndex = cIndices[i, turnData.sliceIndex, j];
					break;
				case Axis.Z:
					sIndex = cIndices[i, j, turnData.sliceIndex];
					break;
				}
				
				// Empty cells (-1) are skipped.
				if (sIndex != -1) {					// Assign children to rotator slice.
					cubettes[sIndex].transform.parent = sliceRotater;
				}
			}
		}
		state = CubeState.SliceTurnDrag;
	}
	#region Solve Check methods
	/// <summary>
	/// For each of the six face directions, every piece on the matching outer layer must return the
	/// same value from GetFaceOnSide; face/2 gives the axis. Crazy cubes of size 3 to 5 check grid
	/// slices 0 to 2 on each axis instead, skipping empty cells; Crazy size 2 uses the standard
	/// check.
	/// </summary>
	private bool CheckIfSolved() {
		int sIndex = 0;

		if(type == CubeType.Crazy)
		{
			if(cubeSize == CubeSize.Three || cubeSize == CubeSize.Four || cubeSize == CubeSize.Five)
			{
				for(int face = 0; face < 6; face++) {
					for(int sliceSide = 0; sliceSide < 3; sliceSide++) {
						Axis a = (Axis)(face/2);
						int slice = sliceSide;
						CubeFace first = CubeFace.NONE;
						for ( int i = 0; i < size; i++ ) {
							for ( int j = 0; j < size; j++ ) {
								switch(a) {
								case Axis.X:
									sIndex = cIndices[slice, i, j];
									break;
								case Axis.Y:
									sIndex = cIndices[i, slice, j];
									break;
								case Axis.Z:
									sIndex = cIndices[i, j, slice];
									break;
								}
								if(sIndex < 0) 
									continue;
								
								CubeFace current = cubettes[sIndex].GetFaceOnSide((CubeFace)face);
								if(first == CubeFace.NONE) {
									first = current;
								}
								else if(current != first) {
									return false;
								}
							}
						}
					}
				}
				
				return true;
			}
		}
		
		for(int face = 0; face < 6; face++) {
			Axis a = (Axis)(face/2);
			// Even faces test grid layer 0 and odd faces layer size-1.
			int slice = (face%2==0)?0:size-1;
			CubeFace first = CubeFace.NONE;
			for ( int i = 0; i < size; i++ ) {
				for ( int j = 0; j < size; j++ ) {
					switch(a) {
					case Axis.X:
						sIndex = cIndices[slice, i, j];
						break;
					case Axis.Y:
						sIndex = cIndices[i, slice, j];
						break;
					case Axis.Z:
						sIndex = cIndices[i, j, slice];
						break;
					}

					// In the standard layout every outer cell holds a piece, so no -1 check is
					// needed.
					CubeFace current = cubettes[sIndex].GetFaceOnSide((CubeFace)face);
					
					if(first == CubeFace.NONE) {
						first = current;
					}
					else if(current != first) {
						return false;
					}
				}
			}
		}

		return true;
	}
	#endregion
	
	/// <summary>
	/// Flattens x-major, then y, then z, so cell (x,y,z) goes to x*size*size + y*size + z; for size
	/// 3, cell (1,2,0) is entry 15.
	/// </summary>
	public ArrayList serializeIndicies()
	{
		ArrayList arr = new ArrayList(cIndices.Length);
		int xLen = cIndices.GetLength(0);
		int yLen = cIndices.GetLength(1);
		int zLen = cIndices.GetLength(2);

		for(int  x = 0; x < xLen; x++)
		{
			for(int y = 0; y < yLen; y++)
			{
				for(int z = 0; z < zLen; z++)
				{
					arr.Add(cIndices[x,y,z]);
				}
			}
		}

		return arr;
	}
	
	/// <summary>
	/// One string dictionary per piece, in list order, with local position and rotation.
	/// </summary>
	public ArrayList serializeCubettes()
	{
		int cubettesCount = cubettes.Count;
		ArrayList arr = new ArrayList(cubettesCount);
		for(int i = 0; i < cubettesCount; i++)
		{
			Cubette cube = cubettes[i];
			Transform transform = cube.transform;
			Dictionary<string, string> dict = cubetteStateToDict(transform.localPosition, transform.localRotation);
			arr.Add(dict);
		}
		
		return arr;
	}
	
	/// <summary>
	/// Entries are matched to pieces by list position; each must be a Hashtable holding the seven
	/// keys cubetteStateToDict writes.
	/// </summary>
	public void deserializeCubettes(ArrayList states)
	{
		int cubettesCount = cubettes.Count;
		for(int i = 0; i < cubettesCount; i++)
		{
			Cubette cube = cubettes[i];
			Transform transform = cube.transform;
			transform.localPosition = getCubetteLocalPosFromDict(states[i] as Hashtable);
			transform.localRotation = getCubetteLocalRotFromDict(states[i] as Hashtable);
		}
	}
	
	/// <summary>
	/// Reads the flat order serializeIndicies writes, so the list must come from a cube of the same
	/// size; Convert.ToInt16 accepts any boxed numeric type.
	/// </summary>
	public void deserializeIndicies(ArrayList indicies)
	{
		int xLen = cIndices.GetLength(0);
		int yLen = cIndices.GetLength(1);
		int zLen = cIndices.GetLength(2);
		
		for(int x = 0; x < xLen; x++)
		{
			for(int y = 0; y < yLen; y++)
			{
				for(int z = 0; z < zLen; z++)
				{
					cIndices[x,y,z] = Convert.ToInt16(indicies[x*yLen*zLen + y*zLen + z]);
				}
			}
		}
	}

	/// <summary>
	/// The key names must match the ones the two readers below look up.
	/// </summary>
	Dictionary<string, string> cubetteStateToDict(Vector3 localPos, Quaternion localRot)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("LocalPosX", localPos.x.ToString());
		dict.Add("LocalPosY", localPos.y.ToString());
		dict.Add("LocalPosZ", localPos.z.ToString());
		
		dict.Add("LocalRotX", localRot.x.ToString());
		dict.Add("LocalRotY", localRot.y.ToString());
		dict.Add("LocalRotZ", localRot.z.ToString());
		dict.Add("LocalRotW", localRot.w.ToString());

		return dict;
	}
	
	/// <summary>
	/// Each value is parsed with Convert.ToSingle.
	/// </summary>
	Vector3 getCubetteLocalPosFromDict(Hashtable dict)
	{
		return new Vector3(Convert.ToSingle(dict["LocalPosX"]),
		                   Convert.ToSingle(dict["LocalPosY"]),
		                   Convert.ToSingle(dict["LocalPosZ"]));
	}
	
	/// <summary>
	/// Components are read in x, y, z, w order, as the Quaternion constructor expects.
	/// </summary>
	Quaternion getCubetteLocalRotFromDict(Hashtable dict)
	{
		return new Quaternion(Convert.ToSingle(dict["LocalRotX"]),
		                      Convert.ToSingle(dict["LocalRotY"]),
		                      Convert.ToSingle(dict["LocalRotZ"]),
		                      Convert.ToSingle(dict["LocalRotW"]));
	}
}
