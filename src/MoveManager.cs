/*
 * Records cube moves for undo and redo: each new move is pushed onto a history list, undo pops it
 * onto a second list, and redo pops it back. A new move clears the redo list. Undo and redo flip
 * the stored move's inverse flag in place and return that same object, so callers apply it
 * directly. The counter includes only moves whose slice is not -1, and forceMoveCount overwrites
 * it when a save is loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveData
{
	public Axis axis;
	public int sliceIndex;
	public bool inverse;

	public MoveData () {

	}

	public override string ToString() {
		string ax = "Axis:"+axis.ToString ();
		string sl = "Slice:"+sliceIndex;
		string iv = "Invert:"+inverse.ToString ();
		return ax + " | " + sl + " | " + iv;
	}
}

public class MoveManager : Singleton<MoveManager> {

	List<MoveData> moves;
	List<MoveData> undoneMoves;
	int moveCount;


	public override void Init() {				
		moves = new List<MoveData> ();
		undoneMoves = new List<MoveData> ();		
	}

	public static void AddMove(Axis axis, int slice, bool inverse) {
		Instance.addMove (axis, slice, inverse);
	}

	void addMove(Axis axis, int slice, bool inverse) {
		// Moves made while the cube is inspecting are ignored completely, neither recorded nor
		// counted.
		if (CubeManager.mainCube.IsInspecting)
						return;

		if (undoneMoves.Count != 0)
						undoneMoves.Clear ();
		
		MoveData data = new MoveData ();
		data.axis = axis;
		data.sliceIndex = slice;
		data.inverse = inverse;
		if(slice != -1)
			moveCount++;
		moves.Add(data);
		
	}

	public static MoveData UndoMove() 
	{
		return Instance.undoMove ();
	}
	
	MoveData undoMove() 
	{
		if (moves.Count == 0)
						return null;
				
		MoveData undoMove = moves [moves.Count - 1];
		
		// Redo flips the same object back, so an undo followed by a redo leaves it in its original
		// direction.
		undoMove.inverse = !undoMove.inverse;
		if (undoMove.sliceIndex != -1) 
			moveCount--;
		
		moves.RemoveAt (moves.Count - 1);
		undoneMoves.Add (undoMove);
		
		return undoMove;
		
	}

	public static MoveData RedoMove() 
	{
		return Instance.redoMove();
	}

	MoveData redoMove() 
	{
		if (undoneMoves.Count == 0)
			return null;
		
		MoveData redoMove = undoneMoves [undoneMoves.Count - 1];
		
		redoMove.inverse = !redoMove.inverse;
		if (redoMove.sliceIndex != -1) 
			moveCount++;
		
		undoneMoves.RemoveAt (undoneMoves.Count - 1);
		moves.Add (redoMove);
		
		return redoMove;
		
	}

	public static bool CanUndo() 
	{
		return Instance.moves.Count > 0;
	}
	
	public static bool CanRedo() 
	{
		return Instance.undoneMoves.Count > 0;
	}

	public static void forceMoveCount(int count)
	{
		Instance.moveCount = count;
	}

	#region Properties
	public static int MoveCount
	{
		get {return Instance.moveCount;}
	}
	#endregion

}
