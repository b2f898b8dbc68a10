/*
 * Builds and edits a picture cube whose faces come from one 1024x512 atlas texture saved as a JPEG
 * under the persistent data path. The atlas is a 4x2 grid of 256-pixel tiles: the first three
 * slots fill the first three columns of row 0, the next three fill row 1, and CubetteSides fills
 * the fourth column of both rows. Start loads the saved atlas and slices it into six face
 * textures, or builds solid default colours and writes a new file. Face edits copy one slot into
 * the atlas, resave it, refresh the UI previews and push the atlas to the shared cubette material.
 * RotateToCubeFace resets the cubettes and queues turns that Update plays one per frame.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Relies on the inherited Start, Update, Rotate and state; this subclass adds the picture atlas
/// and the face rotations.
/// </summary>
public class PictureCube : Cube {

	/// <summary>
	/// Tile drawn into the fourth column of both atlas rows; it is scaled when it is not 256x256.
	/// </summary>
	public Texture2D CubetteSides;
	/// <summary>
	/// Only its current rect size is read, to size the six preview images.
	/// </summary>
	public RectTransform ButtonSize;
	/// <summary>
	/// Previews for slots 0 to 5, whose sprites SetUIImages names Right, Left, Top, Bottom, Front
	/// and Back.
	/// </summary>
	public Image Picture1,Picture2,Picture3,Picture4,Picture5,Picture6;

	/// <summary>
	/// Number of queued moves still to play; Update counts it down to zero.
	/// </summary>
	private int RotateAmount;
	private Vector3 StartingRotations = Vector3.zero;
	/// <summary>
	/// Local positions captured in Start and matched by child order when RotateToCubeFace resets
	/// the cubettes.
	/// </summary>
	private Vector3[] CubePositions;
	/// <summary>
	/// Six 256x256 face tiles indexed by the integer value of CubeFace; SetUIImages needs every
	/// slot filled.
	/// </summary>
	private Texture2D[] PictureImages = new Texture2D[6];
	/// <summary>
	/// The 1024x512 atlas; LoadCubette hands it to the shared material and SaveTextureToFile writes
	/// it to disk.
	/// </summary>
	private Texture2D NewCubeTexture;
	/// <summary>
	/// Non-null while a rotation sequence is pending; RotateToCubeFace refuses new requests until
	/// Update clears it.
	/// </summary>
	private MoveData[] RotateQueue;

	/// <summary>
	/// 1024 is four 256 tiles across and 512 is two tiles down; the code also uses TextureHeight as
	/// the x offset 512 of the third column.
	/// </summary>
	private const int TextureWidth = 1024, TextureHeight = 512, TextureSize = 256;
	private const string FILENAME = "picture.jpg";


	protected override void Start ()
	{
		type = CubeType.Picture;
		CubeManager.Type = type;
		base.Start ();

		//Save the cubeette's original positions.
		Cubette[] _cubettes = transform.gameObject.GetComponentsInChildren<Cubette> ();
		CubePositions = new Vector3[_cubettes.Length];
		for (int i = 0; i < _cubettes.Length; i++) {
			CubePositions[i] = _cubettes [i].transform.localPosition;
		}

		//Either grab the saved picture, or create a new one.
		if (File.Exists (Path.Combine (Application.persistentDataPath, FILENAME))) {
			LoadPictureTexture ();
		} else {
			CreateNewTexture();
		}
	}

	protected override void Update(){

		//If the cube has been rotated, rotate it back to original position.
		if (RotateQueue != null && state != CubeState.AutoTurn && RotateAmount != 0) {
			// Index Length minus RotateAmount walks the queue from the front: with two moves it
			// plays index 0, then index 1, then clears the queue. No move is issued while state is
			// AutoTurn.
			Rotate(RotateQueue[RotateQueue.Length-RotateAmount],true);
			RotateAmount -= 1;
			if(RotateAmount <= 0)
				RotateQueue = null;
		}

		base.Update ();
	}

	//The cube uses normal cubettes with a picture material.
	protected override Cubette LoadCubette ()
	{
		// The prefab asset is configured and returned as loaded, not instantiated; the texture is
		// set on the shared material, so every renderer using that material shows the current
		// atlas.
		GameObject _cubety = Resources.Load ("Cubettes/CubettePicture") as GameObject;
		_cubety.GetComponent<MeshRenderer> ().material = Resources.Load ("Cubettes/Materials/Picture") as Material;
		_cubety.GetComponent<MeshRenderer> ().sharedMaterial.SetTexture ("_Sticker", NewCubeTexture);
		Cubette _cubetteClone = _cubety.GetComponent<Cubette>();

		return _cubetteClone;
	}

	//If the cube has been loaded / created
	protected void ReloadCubettes ()
	{
		Cubette[] _cubettes = transform.gameObject.GetComponentsInChildren<Cubette> ();
		for (int i = 0; i < _cubettes.Length; i++) {
			// Each call re-applies NewCubeTexture to the shared picture material; the returned
			// Cubettes only replace entries of this local array.
			_cubettes[i] = LoadCubette();
		}
	}

	//Rotate to any cube face before it is edited.
	public void RotateToCubeFace(CubeFace face){
		
		// Requests that arrive while a sequence is pending or an automatic turn is running are
		// dropped.
		if (RotateQueue != null || state == CubeState.AutoTurn)
			return;
		
		Cubette[] cubettes = transform.gameObject.GetComponentsInChildren<Cubette> ();
		
		RotateAmount = 0;
		// Assumes GetComponentsInChildren returns the cubettes in the same order as in Start, so
		// each one gets its own recorded position back.
		for (int i = 0; i < cubettes.Length; i++) {
			cubettes[i].transform.localPosition = CubePositions[i];
			cubettes[i].transform.localEulerAngles = StartingRotations;
		}
		
		// Each case queues turns from the reset layout: Right has four Y turns, Left two inverse Y
		// turns, Top an X turn then an inverse Y turn, Bottom an X turn then a Y turn, Front one
		// inverse Y turn and Back one Y turn, all with sliceIndex -1.
		switch (face) {
			
		case CubeFace.Right:
			RotateQueue = new MoveData[4];
			RotateQueue[0] = new MoveData();
			RotateQueue[0].axis = Axis.Y;
			RotateQueue[0].sliceIndex = -1;
			RotateQueue[0].inverse = false;
			RotateQueue[1] = new MoveData();
			RotateQueue[1].axis = Axis.Y;
			RotateQueue[1].sliceIndex = -1;
			RotateQueue[1].inverse = false;
			RotateQueue[2] = new MoveData();
			RotateQueue[2].axis = Axis.Y;
			RotateQueue[2].sliceIndex = -1;
			RotateQueue[2].inverse = false;
			RotateQueue[3] = new MoveData();
			RotateQueue[3].axis = Axis.Y;
			RotateQueue[3].sliceIndex = -1;
			RotateQueue[3].inverse = false;
			RotateAmount = RotateQueue.Length;
			break;
		case CubeFace.Left:
			RotateQueue = new MoveData[2];
			RotateQueue[0] = new MoveData();
			RotateQueue[0].axis = Axis.Y;
			RotateQueue[0].sliceIndex = -1;
			RotateQueue[0].inverse = true;
			RotateQueue[1] = new MoveData();
			RotateQueue[1].axis = Axis.Y;
			RotateQueue[1].sliceIndex = -1;
			RotateQueue[1].inverse = true;
			RotateAmount = RotateQueue.Length;
			break;
		case CubeFace.Top:
			RotateQueue = new MoveData[2];
			RotateQueue[0] = new MoveData();
			RotateQueue[0].axis = Axis.X;
			RotateQueue[0].sliceIndex = -1;
			RotateQueue[0].inverse = false;
			RotateQueue[1] = new MoveData();
			RotateQueue[1].axis = Axis.Y;
			RotateQueue[1].sliceIndex = -1;
			RotateQueue[1].inverse = true;
			RotateAmount = RotateQueue.Length;
			break;
		case CubeFace.Bottom:
			RotateQueue = new MoveData[2];
			RotateQueue[0] = new MoveData();
			RotateQueue[0].axis = Axis.X;
			RotateQueue[0].sliceIndex = -1;
			RotateQueue[0].inverse = false;
			RotateQueue[1] = new MoveData();
			RotateQueue[1].axis = Axis.Y;
			RotateQueue[1].sliceIndex = -1;
			RotateQueue[1].inverse = false;
			RotateAmount = RotateQueue.Length;
			break;
		case CubeFace.Front:
			RotateQueue = new MoveData[1];
			RotateQueue[0] = new MoveData();
			RotateQueue[0].axis = Axis.Y;
			RotateQueue[0].sliceIndex = -1;
			RotateQueue[0].inverse = true;
			RotateAmount = RotateQueue.Length;
			break;
		case CubeFace.Back:
			RotateQueue = new MoveData[1];
			RotateQueue[0] = new MoveData();
			RotateQueue[0].axis = Axis.Y;
			RotateQueue[0].sliceIndex = -1;
			RotateQueue[0].inverse = false;
			RotateAmount = RotateQueue.Length;
			break;
		// An out-of-range value leaves the cubettes reset and queues nothing.
		default:
			Debug.LogWarning("Accessing an un-obtainable cubeface! Leaving function...");
			return;
		}

	}
	//Return the texture at the specified face.
	public Texture2D GetPictureFace(CubeFace face){
		// Reads the slot directly, without the remapping SetPictureFace applies, so after
		// SetPictureFace(Back, p) the picture comes back from GetPictureFace(Top).
		return PictureImages [(int)face];
	}

	//Set the texture at the specified face.
	public void SetPictureFace(CubeFace face, Texture2D newPicture){

		// Any picture that is not 256x256 is scaled to 256x256 so that its pixel count matches
		// the 256x256 face texture created below.
		if(newPicture.height != TextureSize || newPicture.width != TextureSize)
			TextureScale.Bilinear (newPicture, TextureSize, TextureSize);

		// The requested face is stored in a different slot; for example, a picture for Top becomes
		// the Front slot and is drawn into the atlas tile at (256, 256).
		switch (face) {

		case CubeFace.Right:
			face = CubeFace.Bottom;
			break;
		case CubeFace.Left:
			face = CubeFace.Right;
			break;
		case CubeFace.Top:
			face = CubeFace.Front;
			break;
		case CubeFace.Bottom:
			face = CubeFace.Left;
			break;
		case CubeFace.Front:
			face = CubeFace.Back;
			break;
		case CubeFace.Back:
			face = CubeFace.Top;
			break;
		default:
			Debug.LogWarning("Accessing an un-obtainable cubeface! Leaving function...");
			return;
		}

		// A fresh 256x256 copy is made, so later changes to newPicture do not reach the cube.
		PictureImages [(int)face] = new Texture2D(TextureSize,TextureSize, TextureFormat.RGB24,false);
		PictureImages [(int)face].SetPixels (newPicture.GetPixels ());
		PictureImages [(int)face].anisoLevel = 4;
		PictureImages [(int)face].wrapMode = TextureWrapMode.Clamp;
		PictureImages [(int)face].Apply ();

		// Previews refresh before the atlas write; SetPictureFaceToTexture then saves the whole
		// atlas to disk as well.
		SetUIImages ();
		SetPictureFaceToTexture(face);
	}

	//Update the texture image from the loaded texture.
	public void SetPictureFaceFromTexture(CubeFace face){

		// Column offset is 0 for Right and Bottom, 256 for Left and Front, and 512 for Top and
		// Back; row offset is 0 for Right, Left and Top and 256 otherwise. Example: Front reads
		// the tile at (256, 256).
		int x = (face == CubeFace.Right || face == CubeFace.Bottom) ? 0 : (
			face == CubeFace.Left || face == CubeFace.Front) ? TextureSize : TextureHeight;
		
		int y = (face == CubeFace.Right || face == CubeFace.Left || face == CubeFace.Top) ? 0 : TextureSize;

		PictureImages [(int)face] = new Texture2D(TextureSize,TextureSize, TextureFormat.RGB24,false);
		PictureImages [(int)face].SetPixels (NewCubeTexture.GetPixels (x, y, TextureSize, TextureSize));
		PictureImages [(int)face].anisoLevel = 4;
		PictureImages [(int)face].wrapMode = TextureWrapMode.Clamp;
		PictureImages [(int)face].Apply ();
	}

	//Set the texture based off the loaded picture.
	public void SetPictureFaceToTexture(CubeFace face)
	{

		// Copies one slot into its atlas tile; the offsets match the ones
		// SetPictureFaceFromTexture reads, so saving and reloading brings the picture back into
		// the same slot.
		switch (face) {

		case CubeFace.Right:
			NewCubeTexture.SetPixels (0, 0,	 TextureSize,TextureSize, PictureImages [0].GetPixels ());
			break;
		case CubeFace.Left:
			NewCubeTexture.SetPixels (256, 0, TextureSize,TextureSize, PictureImages [1].GetPixels());
			break;
		case CubeFace.Top:
			NewCubeTexture.SetPixels (512, 0, TextureSize,TextureSize, PictureImages [2].GetPixels());
			break;
		case CubeFace.Bottom:
			NewCubeTexture.SetPixels (0, 256, TextureSize,TextureSize, PictureImages [3].GetPixels());
			break;
		case CubeFace.Front:
			NewCubeTexture.SetPixels (256, 256, TextureSize,TextureSize, PictureImages [4].GetPixels());
			break;
		case CubeFace.Back:
			NewCubeTexture.SetPixels (512, 256, TextureSize,TextureSize, PictureImages [5].GetPixels());
			break;
			
		default:
			Debug.LogWarning("Accessing an un-obtainable cubeface! Leaving function...");
			return;
}
		NewCubeTexture.anisoLevel = 4;
		NewCubeTexture.wrapMode = TextureWrapMode.Clamp;
		// Apply uploads the edited pixels, and each edit rewrites the full JPEG file.
		NewCubeTexture.Apply ();
		SaveTextureToFile ();
	}

	//Update the face image that appears on the UI buttons.
	protected void SetUIImages()
	{
		// The rect covers the whole 256x256 tile and the pivot is the centre.
		Rect rec = new Rect(0, 0,256, 256);
		Picture1.sprite = Sprite.Create(PictureImages[0], rec, new Vector2(0.5f, 0.5f));
		Picture1.sprite.name = CubeFace.Right.ToString();

		Picture2.sprite = Sprite.Create(PictureImages[1], rec, new Vector2(0.5f, 0.5f));
		Picture2.sprite.name = CubeFace.Left.ToString();
		
		Picture3.sprite = Sprite.Create(PictureImages[2], rec, new Vector2(0.5f, 0.5f));
		Picture3.sprite.name = CubeFace.Top.ToString();
		
		Picture4.sprite = Sprite.Create(PictureImages[3], rec, new Vector2(0.5f, 0.5f));
		Picture4.sprite.name = CubeFace.Bottom.ToString();
		
		Picture5.sprite = Sprite.Create(PictureImages[4], rec, new Vector2(0.5f, 0.5f));
		Picture5.sprite.name = CubeFace.Front.ToString();
		
		Picture6.sprite = Sprite.Create(PictureImages[5], rec, new Vector2(0.5f, 0.5f));
		Picture6.sprite.name = CubeFace.Back.ToString();

		ResizeUIImages ();
	}

	//Resize the face images to fit the UI buttons.
	public void ResizeUIImages(){

		// Each preview is centred in its parent and sized to 80 percent of ButtonSize; for
		// example, a 100x60 button gives an 80x48 image.
		Picture1.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
		Picture1.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		Picture1.GetComponent<RectTransform> ().pivot = new Vector2 (0.5f, 0.5f);
		
		Picture1.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal,ButtonSize.rect.width * 0.8f);
		Picture1.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, ButtonSize.rect.height * 0.8f);
		
		Picture1.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0,0);
		
		Picture2.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
		Picture2.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		Picture2.GetComponent<RectTransform> ().pivot = new Vector2 (0.5f, 0.5f);
		
		Picture2.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal,ButtonSize.rect.width * 0.8f);
		Picture2.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, ButtonSize.rect.height * 0.8f);
		
		Picture2.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0,0);
		
		Picture3.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
		Picture3.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		Picture3.GetComponent<RectTransform> ().pivot = new Vector2 (0.5f, 0.5f);
		
		Picture3.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal,ButtonSize.rect.width * 0.8f);
		Picture3.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, ButtonSize.rect.height * 0.8f);
		
		Picture3.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0,0);
		
		Picture4.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
		Picture4.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		Picture4.GetComponent<RectTransform> ().pivot = new Vector2 (0.5f, 0.5f);
		
		Picture4.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal,ButtonSize.rect.width * 0.8f);
		Picture4.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, ButtonSize.rect.height * 0.8f);
		
		Picture4.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0,0);
		
		Picture5.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
		Picture5.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		Picture5.GetComponent<RectTransform> ().pivot = new Vector2 (0.5f, 0.5f);
		
		Picture5.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal,ButtonSize.rect.width * 0.8f);
		Picture5.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, ButtonSize.rect.height * 0.8f);
		
		Picture5.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0,0);
		
		Picture6.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
		Picture6.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		Picture6.GetComponent<RectTransform> ().pivot = new Vector2 (0.5f, 0.5f);
		
		Picture6.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal,ButtonSize.rect.width * 0.8f);
		Picture6.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, ButtonSize.rect.height * 0.8f);
		
		Picture6.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0,0);  
	}

	//If in another cube, and no picture file is found, create a new cube texture, default colors.
	protected void CreateNewTexture()
	{
		// One 65536-entry buffer is refilled with each colour and copied into a slot by SetPixels.
		Color[] colors = new Color[TextureSize * TextureSize];

		for (int i = 0; i < PictureImages.Length; i++) {
						PictureImages [i] = new Texture2D(TextureSize,TextureSize, TextureFormat.RGB24,false);
				}

		for (int i = 0; i < colors.Length; i++) {
			// Default slot colours: 0 green, 1 yellow, 2 orange, 3 blue, 4 white, 5 red.
			colors [i] = new Color(0, 1, 0);
		}
		
		PictureImages [0].SetPixels (colors);
		
		for (int i = 0; i < colors.Length; i++) {
			colors [i] = Color.yellow;
		}
		
		PictureImages [1].SetPixels (colors);
		
		for (int i = 0; i < colors.Length; i++) {
			colors [i] = new Color(1, 0.5f, 0);
		}
		
		PictureImages [2].SetPixels (colors);
		
		for (int i = 0; i < colors.Length; i++) {
			colors [i] = new Color(0, 0, 1);
		}
		
		PictureImages [3].SetPixels (colors);
		
		for (int i = 0; i < colors.Length; i++) {
			colors [i] = new Color(1, 1, 1);
		}
		
		PictureImages [4].SetPixels (colors);
		
		for (int i = 0; i < colors.Length; i++) {
			colors [i] = new Color(1, 0, 0);
		}
		
		PictureImages [5].SetPixels (colors);
		
		for(int i = 0; i < PictureImages.Length; i++){
			PictureImages [i].anisoLevel = 4;
			PictureImages [i].wrapMode = TextureWrapMode.Clamp;
			PictureImages [i].Apply();
		}		

		// Building the atlas also saves it, so a new default file exists after this call.
		SetUpPictureTexture ();
	}

	/* Saves the new cube's texture to file. */
	
	protected void SaveTextureToFile()
	{
		try{
			// FileMode.Create overwrites any earlier file; JPEG at quality 100 is still lossy, so
			// reloaded pixels are close to the edited ones but not equal to them.
			using (BinaryWriter image = new BinaryWriter(File.Open(Path.Combine (Application.persistentDataPath, FILENAME), FileMode.Create))) {
				image.Write(NewCubeTexture.EncodeToJPG(100));
			}

		} catch(System.Exception e){
						Debug.LogError ("Saving the texture to file has failed:");
						Debug.LogException(e);
				}
	}

	//Load a picture that's in the file. If file does not exist, too small or too big, call RecreateTextureFile()
	protected void LoadPictureTexture(){
		try{
			byte[] _byteArray = File.ReadAllBytes (Path.Combine (Application.persistentDataPath, FILENAME));
			
			// Files of 8192 bytes or fewer are rejected before decoding and replaced with the
			// default cube.
			if (_byteArray == null || _byteArray.Length <= 8192) {
				RecreateTextureFile ();
			} else {
				
				// LoadImage replaces the 2x2 placeholder size with the decoded image size, so the
				// check below sees the file's real dimensions.
				NewCubeTexture = new Texture2D (2, 2, TextureFormat.RGB24, false);
				NewCubeTexture.LoadImage (_byteArray);
				NewCubeTexture.anisoLevel = 4;
				NewCubeTexture.wrapMode = TextureWrapMode.Clamp;
				NewCubeTexture.Apply ();

				// Anything other than 1024x512 is replaced; otherwise all six slots are sliced out
				// of the atlas.
				if(NewCubeTexture == null ||
				   NewCubeTexture.width != TextureWidth || NewCubeTexture.height != TextureHeight){
					RecreateTextureFile();
				}
				else{
									for(int i = 0; i < PictureImages.Length; i ++){
										SetPictureFaceFromTexture((CubeFace)i);
									}
								}
						}
			
		} catch(System.Exception e){
						// Errors are logged, and the method still goes on to refresh the previews
						// and the material.
						Debug.LogError ("Loading the texture from file has failed:");
						Debug.LogException(e);
				} 

		// On the RecreateTextureFile path, these two calls repeat work that SetUpPictureTexture
		// has already done.
		SetUIImages ();
		ReloadCubettes ();
	}
	
	//Take each cube texture and add them all to the main new cube texture.
	protected void SetUpPictureTexture(){
		
		//Instantiate a new texture.
		NewCubeTexture = new Texture2D (TextureWidth, TextureHeight, TextureFormat.RGB24, false);
		
		//Ensure each of the textures are the right scale.
		for (int i = 0; i < PictureImages.Length; i++) {
			// Anything not 256x256 is scaled to 256x256, so each tile's pixel count matches the
			// 256x256 block it fills.
			if (PictureImages[i].height != TextureSize || PictureImages[i].width != TextureSize)
				TextureScale.Bilinear (PictureImages [i], TextureSize, TextureSize);
		}
		// CubetteSides is scaled the same way, since it fills a tile in each row.
		if (CubetteSides.height != TextureSize || CubetteSides.width != TextureSize)
			TextureScale.Bilinear (CubetteSides, TextureSize, TextureSize);
		
		//Set each of the textures.
		NewCubeTexture.SetPixels (0, 0, TextureSize,TextureSize, PictureImages [0].GetPixels ());
		NewCubeTexture.SetPixels (TextureSize, 0, TextureSize,TextureSize, PictureImages [1].GetPixels());
		NewCubeTexture.SetPixels (TextureHeight, 0, TextureSize,TextureSize, PictureImages [2].GetPixels());
		// The fourth column, at x 768, holds CubetteSides in both rows; face edits never change
		// these tiles.
		NewCubeTexture.SetPixels (768, 0, TextureSize,TextureSize, CubetteSides.GetPixels());
		NewCubeTexture.SetPixels (0, TextureSize, TextureSize,TextureSize, PictureImages [3].GetPixels());
		NewCubeTexture.SetPixels (TextureSize, TextureSize, TextureSize,TextureSize, PictureImages [4].GetPixels());
		NewCubeTexture.SetPixels (TextureHeight, TextureSize, TextureSize,TextureSize, PictureImages [5].GetPixels());
		NewCubeTexture.SetPixels (768, TextureSize, TextureSize,TextureSize, CubetteSides.GetPixels());
		
		NewCubeTexture.anisoLevel = 4;
		NewCubeTexture.wrapMode = TextureWrapMode.Clamp;
		NewCubeTexture.Apply ();
		
		// Saving, the preview refresh and the material refresh all follow, so the file, the UI and
		// the cube agree.
		SaveTextureToFile ();
		SetUIImages ();
		ReloadCubettes ();
	}

	//If something went wrong with the file, remove the texture file from system.
	protected void RecreateTextureFile(){

		try{
						// The delete runs first; if it throws, no default texture is built and the
						// error is only logged.
						File.Delete(Path.Combine (Application.persistentDataPath, FILENAME));
						// The message is shown only when an object named UICanvas exists, and that
						// object must carry a PictureUI component.
						if (GameObject.Find ("UICanvas") != null)
								GameObject.Find ("UICanvas").GetComponent<PictureUI> ().DisplayError ("Something went wrong and the picture cannot be used any longer.\nCreating new file...");
						// CreateNewTexture writes a fresh default file in place of the deleted
						// one.
						CreateNewTexture ();
				} catch(System.Exception e){
						Debug.LogError ("Recreating the texture from file has failed:");
						Debug.LogException(e);
				} 
	}
}
