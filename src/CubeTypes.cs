using UnityEngine;

// Save files use the lower-case names ("threeclassic.json"), and the skin buttons pass the values as ints.
public enum CubeType {
	None,
	Classic,
	WoodNew,
	IconNew,
	Fruit,
	Neon,
	Diamond,
	Crazy,
	Picture
}

// The value is the edge length in cubettes.
public enum CubeSize {
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5
}

public enum CubeState {
	Normal,
	TurningDrag,
	SliceTurnDrag,
	AutoTurn
}

public enum Axis {
	X,
	Y,
	Z
}

// Faces come in pairs per axis: 0 and 1 on X, 2 and 3 on Y, 4 and 5 on Z.
public enum CubeFace {
	Right,
	Left,
	Top,
	Bottom,
	Front,
	Back,
	NONE
}

// The order of the nine-sticker blocks in the layout: U 0, L 9, F 18, R 27, B 36, D 45.
public enum CubeSide {
	Top,
	Left,
	Front,
	Right,
	Back,
	Bottom
}

// Matches the cases of Cubette.ReColorFace.
public enum StickerColor {
	White,
	Yellow,
	Blue,
	Green,
	Red,
	Orange
}

public enum Rotations {
	Right,
	RightIn,
	Left,
	LeftIn,
	Front,
	FrontIn,
	Back,
	BackIn,
	Up,
	UpIn,
	Down,
	DownIn
}

public enum Button3DState {
	Up,
	UpOutside,
	Down
}

public class TurnData {
	public Axis axis;
	public int sliceIndex;
	public Vector2 rotVec;
	public float angle;
}

public class AutoTurnData {
	public Axis axis;
	public float target;
	public float elapsed;
	public float turnTime;
	public float startAngle;
}
