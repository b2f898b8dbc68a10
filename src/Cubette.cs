/*
 * Builds the mesh for one small piece of a larger Cube: 24 vertices, four per face, with UVs into
 * a texture atlas of 4 by 2 cells. Init decides which faces are visible from the grid position and
 * cube type, and stores the result in isFaceVisible for GetFaceOnSide to check later. ReColorFace
 * afterwards rewrites one face's UVs to point at another colour cell.
 */
using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]

public class Cubette : MonoBehaviour {

	public bool isPicture;
	public bool supportsLogo;
	
	Cube cube;
	[System.NonSerialized]
	public Vector3 index;
	float scale = 1f;
	bool isCore;
	bool useLogoMat;
	bool[] isFaceVisible;

	/// <summary>
	/// Must run before any other method, because GenerateFaces reads cube, index and scale, and
	/// GetFaceOnSide reads the visibility array created here.
	/// </summary>
	public void Init ( Cube cube, Vector3 index, float scale, bool useLogoMat, bool isCore = false ) {
		this.isCore = isCore;
		this.cube = cube;
		this.index = index;
		this.scale = scale;
		this.useLogoMat = useLogoMat;
		isFaceVisible = new bool[6];
		GenerateFaces ();
	}

	void GenerateFaces() {

		//Setup vertslist
		Vector3[] verts = new Vector3[8];
		// Corner k = x + 2y + 4z sits at (x-0.5, y-0.5, z-0.5) times scale.
		for (int x=0;x<2;x++) {
			for (int y=0;y<2;y++) {
				for (int z=0;z<2;z++) {
					verts[x+y*2+z*4] = new Vector3((x-0.5f) * scale, (y-0.5f) * scale, (z-0.5f) * scale);
				}
			}
		}

		//Setup face verts
		Vector3[] v = new Vector3[8*3];
		
		//Right face
		v[0] = verts[6];
		v[1] = verts[2];
		v[2] = verts[4];
		v[3] = verts[0];
		
		//Left face
		v[4] = verts[3];
		v[5] = verts[7];
		v[6] = verts[1];
		v[7] = verts[5];

		//Top face
		v[8] = verts[3];
		v[9] = verts[2];
		v[10] = verts[7];
		v[11] = verts[6];
		
		//Bottom face
		v[12] = verts[0];
		v[13] = verts[1];
		v[14] = verts[4];
		v[15] = verts[5];

		//Front face
		v[16] = verts[7];
		v[17] = verts[6];
		v[18] = verts[5];
		v[19] = verts[4];

		//Back face
		v[20] = verts[2];
		v[21] = verts[3];
		v[22] = verts[0];
		v[23] = verts[1];

		// In picture mode each face takes a 1/size tile of one image, chosen from the piece's two
		// grid coordinates across that face, some of them mirrored as outerSize minus the index.
		int outerSize = cube.size - 1;
		Vector2[] offset = new Vector2[6];
		if ( isPicture ) {
			offset[3] = GetPictureOffset( index.x, index.z  );
			offset[2] = GetPictureOffset( outerSize - index.x, index.z  );
			offset[5] = GetPictureOffset( index.x, outerSize - index.y  );
			offset[4] = GetPictureOffset( outerSize - index.x, outerSize - index.y  );
			offset[1] = GetPictureOffset( outerSize - index.z, outerSize - index.y );//Left
			offset[0] = GetPictureOffset( index.z, outerSize - index.y );//Right
		}

		int[] tris = new int[36];
		
		//Setup UVs
		Vector2[] uv = new Vector2[8*3];
		Vector2[] uv2 = new Vector2[8*3];
		Vector4[] tangents = new Vector4[8*3];
		for (int i=0;i<6;i++) {

			// i/2 gives the face's axis (0=x, 1=y, 2=z); even i is the low side and odd i the high
			// side.
			int xyz = (int)Mathf.Floor( i / 2 );

			// A face is visible when it is on the puzzle's outside: an even face at index 0 or an
			// odd face at size-1. Crazy cubes show every face and cores show none. For size 3,
			// index (0,1,2) shows faces 0 and 5.
			isFaceVisible[i] = ( !isCore && ( cube.type == CubeType.Crazy
			                                 || ( i % 2 == 0 && index[xyz] == 0 ) 
			                                 || ( i % 2 == 1 && index[xyz] == cube.size-1 ) ) );

			tris[i*6] = i * 4;
			tris[i*6+1] = i * 4 + 1;
			tris[i*6+2] = i * 4 + 2;
			tris[i*6+3] = i * 4 + 1;
			tris[i*6+4] = i * 4 + 3;
			tris[i*6+5] = i * 4 + 2;

			if ( isFaceVisible[i] ) {
				uv2[i*4] = new Vector2(0,1);
				uv2[i*4+1] = new Vector2(1,1);
				uv2[i*4+2] = new Vector2(0,0.5f);
				uv2[i*4+3] = new Vector2(1,0.5f);
			} else {
				uv2[i*4] = new Vector2(0,0.5f);
				uv2[i*4+1] = new Vector2(1,0.5f);
				uv2[i*4+2] = new Vector2(0,0);
				uv2[i*4+3] = new Vector2(1,0);
			}

			if ( isPicture && isFaceVisible[i] ) {
				uv[i*4] = offset[i] + Vector2.up / cube.size;
				uv[i*4+1] = offset[i] + Vector2.one / cube.size;
				uv[i*4+2] = offset[i] + Vector2.zero;
				uv[i*4+3] = offset[i] + Vector2.right / cube.size;
			} else {
				uv[i*4] = Vector2.up;
				uv[i*4+1] = Vector2.one;
				uv[i*4+2] = Vector2.zero;
				uv[i*4+3] = Vector2.right;
			}

			// Each face is shrunk to one atlas cell and then shifted: visible face i goes to
			// column i/2, at row 0.5 for even i and 0 for odd i. Hidden faces share the cell at
			// (0.75, 0.5).
			for (int j=0;j<4;j++) {
				uv[i*4+j].x *= 0.25f;
				uv[i*4+j].y *= 0.5f;
			}
			
			for (int j=0;j<4;j++) {
				if ( isFaceVisible[i] ) { 
					if ( useLogoMat && supportsLogo && i == 2 ) {
						uv[i*4+j].x += 0.75f;
						uv[i*4+j].y += 1;
					} else {
						uv[i*4+j].x += 0.25f * (i/2);
						uv[i*4+j].y += 0.5f * ((i+1)%2);
					}
				} 
				else {
					uv[i*4+j].x += 0.75f;
					uv[i*4+j].y += 0.5f;
				}
			}
			
			Vector3 tan = Vector3.zero;
			if (xyz == 0) tan = Vector3.back;
			if (xyz == 1) tan = Vector3.left;
			if (xyz == 2) tan = Vector3.left;
			
			if (i % 2 == 1) tan *= -1;
			
			for (int j=0;j<4;j++) {
				tangents[i*4+j] = new Vector4(tan.x, tan.y, tan.z, -1);
			}
		}
		
		Mesh mesh = new Mesh();
		mesh.vertices = v;
		mesh.uv = uv;
		mesh.uv2 = uv2;
		mesh.SetIndices(tris, MeshTopology.Triangles, 0);
		mesh.RecalculateNormals();
		mesh.tangents = tangents;
		GetComponent<MeshFilter>().mesh = mesh;
	}

	Vector2 GetPictureOffset ( float x, float y ) {
		return new Vector2( ( 1f / cube.size ) * (int)x, ( 1f / cube.size ) * (int)y );
	}
	
	/// <summary>
	/// Turns a side of the puzzle into this piece's local direction and returns the face now
	/// pointing there; a hidden face is logged as an error but still returned.
	/// </summary>
	public CubeFace GetFaceOnSide( CubeFace face ) {
		Vector3 faceVec = FaceToVec( face );
		faceVec = transform.InverseTransformDirection( faceVec );
		CubeFace dir = VecToFace( faceVec );
		if ( !isFaceVisible[(int)dir] ) {
			Debug.LogError("Interal face was requested in GetFaceOnSide!");
		}
		return dir;
	}
	
	Vector3 FaceToVec( CubeFace face ) {
		switch ( face ) {
		case CubeFace.Right: return Vector3.left;
		case CubeFace.Left: return Vector3.right;
		case CubeFace.Top: return Vector3.up;
		case CubeFace.Bottom: return Vector3.down;
		case CubeFace.Front: return Vector3.forward;
		case CubeFace.Back: return Vector3.back;
		}
		return Vector3.zero;
	}
	
	/// <summary>
	/// Rounding a normalised vector keeps only components above 0.5: (0.7,0.7,0) rounds to (1,1,0),
	/// and x wins because it is tested first. Only a zero input gives NONE.
	/// </summary>
	CubeFace VecToFace( Vector3 vec ) {
		vec.Normalize();
		vec.x = Mathf.Round(vec.x);
		vec.y = Mathf.Round(vec.y);
		vec.z = Mathf.Round(vec.z);
		if ( vec == Vector3.zero ) {
			return CubeFace.NONE;
		}
		if ( vec.x < 0 ) {
			return CubeFace.Right;
		}
		if ( vec.x > 0 ) {
			return CubeFace.Left;
		}
		if ( vec.y > 0 ) {
			return CubeFace.Top;
		}
		if ( vec.y < 0 ) {
			return CubeFace.Bottom;
		}
		if ( vec.z > 0 ) {
			return CubeFace.Front;
		}
		if ( vec.z < 0 ) {
			return CubeFace.Back;
		}
		return CubeFace.NONE;
	}

	/// <summary>
	/// mesh.uv returns a copy, so the edited array is assigned back at the end. Colours outside
	/// 0..5 use cell 2. Yellow (1) maps to cell 4, which is column 2 at row 0.5, giving x 0.5..0.75
	/// and y 0.5..1. Any picture or logo UVs on this face are replaced.
	/// </summary>
	public void ReColorFace ( int face, int color ) {
		Vector2[] uv = GetComponent<MeshFilter>().mesh.uv;
		int colorOffset = 0;
		switch ( color ) {
		case 0:
		default: colorOffset = 2; break;	//W
		case 1: colorOffset = 4; break;	//Y
		case 2: colorOffset = 0; break;	//B
		case 3: colorOffset = 5; break;	//G
		case 4: colorOffset = 1; break;	//R
		case 5: colorOffset = 3; break;	//O
		}
		uv[face*4] = Vector2.up;
		uv[face*4+1] = Vector2.one;
		uv[face*4+2] = Vector2.zero;
		uv[face*4+3] = Vector2.right;
		for (int j=0;j<4;j++) {
			uv[face*4+j].x *= 0.25f;
			uv[face*4+j].y *= 0.5f;
			uv[face*4+j].x += 0.25f * (colorOffset/2);
			uv[face*4+j].y += 0.5f * ((colorOffset+1)%2);
		}
		GetComponent<MeshFilter>().mesh.uv = uv;
	}
}
