/*
 * Replays a computed solution on a three-by-three classic cube as guided single moves. Start
 * recolors the cubettes from the scanned face data held by VerifyAndSolve and shows a wait
 * message. Update then calls Solve once and passes the result string to DetermineMoves, which
 * turns each letter into a Rotations entry and a MoveData through CreateMove. NextMove and
 * LastMove play one stored move forward or back and set Rotating, which blocks further steps until
 * Update sees the cube Normal again and refreshes the texts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SolveCube : Cube, MessageBoxButtonListener {
	public Text StepText, InstructionsText;
	public Transform[] UIButtons;
	private bool Reversed = false, Rotating = false;
	/// <summary>
	/// 0 before the first Update, 1 after it, and 2 once the solve has run, so Solve is called one
	/// time.
	/// </summary>
	private short FindSolution = 0;
	/// <summary>
	/// CurrentMove indexes MoveList and CurrentStep indexes RotList; NextMove and LastMove shift
	/// both by one together.
	/// </summary>
	private int CurrentStep, CurrentMove;
	private VerifyAndSolve _solveThis;
	private List<Transform> Cubettes;
	private List<MoveData> MoveList;
	private List<Rotations> RotList;

	public VerifyAndSolve SolveThis {
		get {return _solveThis;}
	}
	
	// Use this for initialization
	protected override void Start () {
		try {
			CubeManager.Size = CubeSize.Three;
			CubeManager.Type = CubeType.Classic;
			
			base.Start();
			
			_solveThis = GameObject.Find("_FaceData").GetComponent<VerifyAndSolve>();
			
			//add all the cubettes
			Cubettes = new List<Transform>();
			// Every child transform gets unit local scale, but only those whose name contains
			// "Cubette" are collected.
			for(int i = 0; i< GetComponentsInChildren<Transform>().Length; i++) {
				GetComponentsInChildren<Transform>()[i].localScale = Vector3.one;
				if(GetComponentsInChildren<Transform>()[i].name.Contains("Cubette")) {
					Cubettes.Add (GetComponentsInChildren<Transform>()[i]);
				}
			}
			
			//color them based on the given scan data, in order to record individual face colors
			//index of cubette in the array does not say anything, but index in color data does (needed later on)
			int count = 0;
			// count walks the flat StickerFace and FaceColorData arrays, one slot per color; a
			// single-color cubette uses its slot without being recolored. Example: sizes 1, 2, 3
			// use slot 0 unpainted, slots 1 and 2 for the second cubette, and slots 3 to 5 for the
			// third.
			for(int i = 0; i < Cubettes.Count; i++) {	
				if(SolveThis.CubetteColorData[i].Size == 1) {
					count++;
					continue;
				}
				for(int n = 0; n < SolveThis.CubetteColorData[i].Size; n++) {
					Cubettes[i].GetComponent<Cubette>().ReColorFace(SolveThis.StickerFace[count], SolveThis.FaceColorData[count]);
					count++;
				}
			}
			
			//start the bussy part of the program, which is finding the solution
			RotList = new List<Rotations>();
			MoveList = new List<MoveData>();
			// With no buttons, this box stays until DetermineMoves dismisses it.
			MessageBoxQueue.Instance.CreateMessage(this, "Calculating Moves.\nThis will take a moment.", "Please Wait", "Loading",
				MessageBoxType.Information, MessageBoxButtonPreset.None);

		} catch(System.Exception e) {
			Debug.LogError("Something went wrong during Init. Reason: "+e);
			UIButtons[0].parent.GetComponent<SolverUI>().BackBtnPressed();
		}
	}
	
	public void LastMove() {
		if(state == CubeState.AutoTurn || AtMin() || Rotating) {return;}

		// Flipping inverse plays the stored move backwards, and flipping it back leaves MoveList
		// as it was for a later NextMove.
		MoveList[CurrentMove - 1].inverse = !MoveList[CurrentMove - 1].inverse;
		Rotate(MoveList[CurrentMove - 1], true);
		MoveList[CurrentMove - 1].inverse = !MoveList[CurrentMove - 1].inverse;
		CurrentMove = AtMin() ? 0 : CurrentMove - 1;
		CurrentStep--;
		
		// Blocks further steps until Update sees the cube Normal again and refreshes the texts.
		Rotating = true;
		
	}

	public void ReverseCube() {
		// Ignored while a tween on this object is still running, so Reversed stays in step with
		// the pose being approached; the two poses differ by 179.5 degrees about Y.
		if(iTween.Count(this.gameObject) == 0) {
			if(Reversed) {
				iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, 0, 6), "islocal", true, "time", 0.75f));
				iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(344.8f, 313, 15.8f), "islocal", true, "time", 0.75f));
			} else {
				iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, -0.1f, 6), "islocal", true, "time", 0.75f));
				iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(344.8f, 133.5f, 15.8f), "islocal", true, "time", 0.75f));
			}
			Reversed = !Reversed;

		}
	}
	
	public void NextMove() {
		if(state == CubeState.AutoTurn || AtMax() || Rotating) {return;}
		
		Rotate(MoveList[CurrentMove], true);
		CurrentMove = AtMax() ? MoveList.Count - 1 : CurrentMove + 1;
		CurrentStep++;
		
		Rotating = true;
		
	}
	
	public bool AtMin() {
		return (CurrentMove <= 0);
	}
	
	public bool AtMax() {
		return (CurrentMove >= MoveList.Count);
	}

	private void DetermineMoves(string solution) {
		try {
			if(solution.Contains("Error")) {
				//there are cubes that cannot be calculated correctly, so just return
				MessageBoxQueue.Instance.CurrentMessageBox.Dismiss();
				// The "Return" ID lets OnMessageBoxButtonPressed send the user back when this box
				// is closed.
				MessageBoxQueue.Instance.CreateMessage(this, "This Cube cannot be calculated.\nPlease try again.", "Cannot Calculate", "Return",
					MessageBoxType.Error, MessageBoxButtonPreset.Close);
				return;
			}
			bool Apostrophe = false;
			char Letter = ' ';
			for(int i = 0; i < solution.Length; i++) {
				Letter = solution[i];

				// A '!' right after a letter selects the counter-clockwise turn and is skipped
				// here, so "R!U" yields RightIn then Up.
				if(i != solution.Length - 1 && solution[i + 1] == '!') {
					Apostrophe = true;
					i++;
				}

				if(!Apostrophe) {
					switch(Letter) {
					case 'R':
						CreateMove(Rotations.Right);
						break;
					case 'L':
						CreateMove(Rotations.Left);
						break;
					case 'F':
						CreateMove(Rotations.Front);
						break;
					case 'B':
						CreateMove(Rotations.Back);
						break;
					case 'U':
						CreateMove(Rotations.Up);
						break;
					case 'D':
						CreateMove(Rotations.Down);
						break;
					default:
						Debug.LogWarning("Unknown letter in solution!");
						// An unknown letter stops parsing before ShowUI runs, so the wait message
						// is not dismissed.
						return;
					}
				} else {
					switch(Letter) {
					case 'R':
						CreateMove(Rotations.RightIn);
						break;
					case 'L':
						CreateMove(Rotations.LeftIn);
						break;
					case 'F':
						CreateMove(Rotations.FrontIn);
						break;
					case 'B':
						CreateMove(Rotations.BackIn);
						break;
					case 'U':
						CreateMove(Rotations.UpIn);
						break;
					case 'D':
						CreateMove(Rotations.DownIn);
						break;
					default:
						Debug.LogWarning("Unknown letter in solution!");
						return;
					}
					Apostrophe = false;
				}
			}
			ShowUI ();
		} catch(System.Exception e) {
			Debug.LogError("Something went wrong during Determining Moves. Reason: "+e);
			UIButtons[0].parent.GetComponent<SolverUI>().BackBtnPressed();
		}
	}
	
	public void CreateMove(Rotations rot) {
		// RotList gets the entry before the switch, while MoveList gets one only for a known
		// rotation.
		RotList.Add (rot);
		MoveData move = new MoveData();
		move = new MoveData();
		// Each face maps to an axis and an outer slice, 0 or 2; the In variant is the same slice
		// with inverse flipped, e.g. Right is Z slice 2 inverse and RightIn is Z slice 2 not
		// inverse.
		switch(rot) {
		case Rotations.Right:
			move.axis = Axis.Z;
			move.sliceIndex = 2;
			move.inverse = true;
			break;
		case Rotations.RightIn:
			move.axis = Axis.Z;
			move.sliceIndex = 2;
			move.inverse = false;
			break;
		case Rotations.Left:
			move.axis = Axis.Z;
			move.sliceIndex = 0;
			move.inverse = false;
			break;
		case Rotations.LeftIn:
			move.axis = Axis.Z;
			move.sliceIndex = 0;
			move.inverse = true;
			break;
		case Rotations.Front:
			move.axis = Axis.X;
			move.sliceIndex = 0;
			move.inverse = true;
			break;
		case Rotations.FrontIn:
			move.axis = Axis.X;
			move.sliceIndex = 0;
			move.inverse = false;
			break;
		case Rotations.Back:
			move.axis = Axis.X;
			move.sliceIndex = 2;
			move.inverse = false;
			break;
		case Rotations.BackIn:
			move.axis = Axis.X;
			move.sliceIndex = 2;
			move.inverse = true;
			break;
		case Rotations.Up:
			move.axis = Axis.Y;
			move.sliceIndex = 0;
			move.inverse = false;
			break;
		case Rotations.UpIn:
			move.axis = Axis.Y;
			move.sliceIndex = 0;
			move.inverse = true;
			break;
		case Rotations.Down:
			move.axis = Axis.Y;
			move.sliceIndex = 2;
			move.inverse = true;
			break;
		case Rotations.DownIn:
			move.axis = Axis.Y;
			move.sliceIndex = 2;
			move.inverse = false;
			break;
		default:
			Debug.LogWarning("Rotating an unknown set of cubettes!");
			return;
		}
		MoveList.Add (move);
	}
	
	public void UpdateTexts() {
		string stepText = string.Empty, instructionsText = string.Empty;
		if(!AtMax()) {
			stepText = "Step "+ (CurrentStep + 1).ToString()+ " of "+RotList.Count.ToString();
			// Example: RightIn gives "R '" then "\nRotate RightIn"; Remove drops the trailing
			// "In", so the text ends "Rotate Right Counter-Clockwise".
			instructionsText = RotList[CurrentStep].ToString()[0].ToString();
			instructionsText += RotList[CurrentStep].ToString().Contains("In") ? " '" : string.Empty;
			instructionsText += "\nRotate "+RotList[CurrentStep].ToString();
			if(RotList[CurrentStep].ToString().Contains("In")) {
				instructionsText = instructionsText.Remove(instructionsText.Length - 2);
				instructionsText += " Counter-Clockwise";
			} else {
				instructionsText += " Clockwise";
			}
			
			StepText.text = stepText;
			InstructionsText.text = instructionsText;
		}
		StepText.gameObject.SetActive(!AtMax());
		InstructionsText.gameObject.SetActive(!AtMax());
		
		// The last button appears only once every move is done, and the one before it is hidden
		// then.
		UIButtons[UIButtons.Length - 1].gameObject.SetActive(AtMax());
		UIButtons[UIButtons.Length - 2].gameObject.SetActive(!AtMax());
	}
	
	private void ShowUI() {
		MessageBoxQueue.Instance.CurrentMessageBox.Dismiss();
		UpdateTexts();
		StepText.gameObject.SetActive(true);
		InstructionsText.gameObject.SetActive(true);

		// Enables every button except the last, which UpdateTexts shows only at the end.
		for(int i = 0; i < UIButtons.Length - 1; i++) {
			UIButtons[i].gameObject.SetActive(true);
		}
	}

	#region UI Button Logic
	
	public void OnMessageBoxButtonPressed (MessageBox messageBox, MessageBoxButtonInfo buttonInfo) {
		if(messageBox == null || buttonInfo == null) {
			return;
		}
		// Only the close button of the "Return" error box is handled; other boxes and buttons fall
		// through.
		if(messageBox.checkID ("Return") && buttonInfo.IsCloseButton) {
			GameObject.Find("UICanvas").GetComponent<SolverUI>().BackBtnPressed();
			messageBox.Dismiss();
			return;
		}
	}
	#endregion UI Button Logic
	
	// Update is called once per frame
	protected override void Update () {
		if(FindSolution == 0) {
			FindSolution = 1;
		} else if(FindSolution == 1) {
			// Solve runs on the second Update, one frame after Start queued the wait message.
			DetermineMoves(SolveThis.Solve());
			FindSolution = 2;
		}

		// Rotating was set by NextMove or LastMove; the texts refresh once the turn ends and state
		// is Normal again.
		if(state == CubeState.Normal && Rotating) {
			UpdateTexts();
			Rotating = false;
		}

		base.Update ();
	}
}
