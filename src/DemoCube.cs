/*
 * Drives a demo cube through a loop of pause, scramble, pause, then unwind. The scramble plays a
 * queue of moves one per frame while the cube's state is Normal and records each move in
 * MoveManager. Solving then undoes MoveManager's history until its count reaches zero. The Intro
 * state matches no branch here, so only the base update runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class DemoCube : Cube {

	public enum DemoState {
		Intro,
		Normal,
		Shuffling,
		Mixed,
		Solving
	}

	const float PAUSE_TIME = 2f;
	const int SHUFFLE_MOVES = 36;
	[System.NonSerialized]
	public DemoState demoState;
	float pauseTime;
	List<MoveData> moves;
	List<MoveData> special;

	protected override void Start () {
		base.Start();
		moves = new List<MoveData>();
		special = new List<MoveData>();
		// Ten fixed moves, all on slice 1: X for j 0, 1, 6 and 8, Z for 4 and 5, Y otherwise, with
		// 8 and 9 inverted.
		for ( int j=0; j<10; j++ ) {
			var move = new MoveData ();
			if ( j == 0 || j == 1 || j == 6 || j == 8 ) move.axis = Axis.X;
			else if ( j == 4 || j == 5 ) move.axis = Axis.Z;
			else move.axis = Axis.Y;
			move.sliceIndex = 1;
			move.inverse = j == 8 || j == 9;
			special.Add(move);
		}
	}

	protected override void Update () {

		// When CheckCube returns true the whole frame is skipped, including base.Update.
		if ( CubeManager.CheckCube() ) {
			return;
		}

		if ( demoState == DemoState.Normal || demoState == DemoState.Mixed ) {
			pauseTime += Time.deltaTime;
			if ( pauseTime >= PAUSE_TIME ) {
				pauseTime = 0;
				if ( demoState == DemoState.Normal ) {
					// Random.Range(0,10) returns 0..9, so nine times in ten a random 36-move
					// scramble is queued; otherwise the fixed sequence is queued.
					if ( Random.Range( 0, 10 ) != 4 ) {
						for ( int j=0; j<SHUFFLE_MOVES; j++ ) {
							var move = new MoveData ();
							move.axis = (Axis)Random.Range(0,3);
							move.sliceIndex = Random.Range(0,size);
							move.inverse = Random.value > 0.5f;
							moves.Add( move );
						}
					} 
					else {
						// Appended in reverse because the queue is consumed from its end, so the
						// fixed moves play in their listed order.
						for ( int j=special.Count-1; j>=0; j--) {
							var move = new MoveData ();
							move.axis = special[j].axis;
							move.sliceIndex = special[j].sliceIndex;
							move.inverse = special[j].inverse;
							moves.Add( move );
						}
					}
					demoState = DemoState.Shuffling;
				}
				else {
					demoState = DemoState.Solving;
				}
			}
		}
		else if ( demoState == DemoState.Shuffling ) {
			if ( moves.Count == 0 ) {
				demoState = DemoState.Mixed;
			}
			else if ( state == CubeState.Normal ) {
				MoveData cMove = moves[moves.Count-1];
				Rotate( cMove, false );
				MoveManager.AddMove( cMove.axis, cMove.sliceIndex, cMove.inverse );
				moves.RemoveAt( moves.Count-1 );
			}
		}
		else if ( demoState == DemoState.Solving ) {
			if ( MoveManager.MoveCount == 0 ) {
				demoState = DemoState.Normal;
			}
			else if ( state == CubeState.Normal ) {
				MoveData cMove = MoveManager.UndoMove();
				Rotate( cMove, false );
			}
		}

		base.Update ();
	}
}
