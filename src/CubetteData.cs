/*
 * Holds the colors of one cubette, with Size giving how many it has; no constructor sets Order, so
 * it starts at 0 until assigned.
 */
using UnityEngine;

public class CubetteData {
	private int[] colorData;
	private int size;
	private int order;

	public CubetteData(int color) {
		this.colorData = new int[1];
		this.colorData[0] = color;
		this.size = 1;
	}
	
	public CubetteData(int color1, int color2) {
		this.colorData = new int[2];
		this.colorData[0] = color1;
		this.colorData[1] = color2;
		this.size = 2;
	}

	public CubetteData(int color1, int color2, int color3) {
		this.colorData = new int[3];
		this.colorData[0] = color1;
		this.colorData[1] = color2;
		this.colorData[2] = color3;
		this.size = 3;
	}

	public CubetteData(int[] colors) {
		// The caller's array is kept by reference, so later changes to it show through ColorData.
		this.colorData = colors;
		this.size = colors.Length;
	}

	public int[] ColorData {
		get {return colorData;}
	}

	public int Size {
		get {return size;}
	}

	public int Order {
		get {return order;}
		set {order = value;}
	}
}
