/*
 * Checks a scanned set of 54 sticker colours and, when they form a valid cube, keeps them for
 * later scenes. Verify builds a facelet string of face letters, rejects a solved cube and wrong
 * colour counts, and then asks CubieCube.verify. Only a result of 0 stores the string and a
 * reordered integer copy of the colours. The component survives scene loads until Reset destroys
 * it, and Solve passes the stored string to Search.solution.
 */
using UnityEngine;
using System;
using System.Collections;

public class VerifyAndSolve : MonoBehaviour
{
    /// <summary>
    /// Assigned only in SaveForNextScene, which means only after Verify got 0.
    /// </summary>
    private string verifiedCube = string.Empty;
    public int[] FaceColorData;
    private const int MAX = 24;

    public string VerifiedCube   // property
    {
        get { return verifiedCube; }
    }

    // order in which the colors were output to the array list from sticker colors
    public int[] StickerFace = 
        {   0,5,3, 0,3,4, 0,3,0,
            5,0,4, 0,2,0, 5,2,0,
            2,4,0, 5,3,3, 4,3,5,
            4,2,5, 2,2,4, 5,1,3,
            1,3,4, 1,3,5, 1,1,4,
            1,2,5, 1,2,1, 2,4,1
        };

    // order the cube back into U,R,F,D,L,B order
    public int[] CheckOrder =
        {   26, 33, 47,  25, 46, 17,  24, 45, 23,
            30, 22, 14,	 21,  8, 20,	27,  7, 19,
             6, 11, 18,	 34, 50, 49,	16, 48, 31,
            13,  5, 28,	  4,  3, 10,	35, 42, 53,
            43, 52, 15,	 44, 51, 32,	39, 40, 12,
            41,  2, 29,	 36,  1, 37,	 0,  9, 38
        };

    // faces shown by each cubette
    public CubetteData [] CubetteColorData =
        {   new CubetteData(2,3,5), new CubetteData(2,5), new CubetteData(1,2,5), new CubetteData(2,3), new CubetteData(2),
            new CubetteData(1,2), new CubetteData(0,2,3), new CubetteData(0,2), new CubetteData(0,1,2), new CubetteData(3,5),
            new CubetteData(5), new CubetteData(1,5), new CubetteData(3), new CubetteData(1), new CubetteData(0,3),
            new CubetteData(0), new CubetteData(0,1), new CubetteData(3,4,5), new CubetteData(4,5), new CubetteData(1,4,5),
            new CubetteData(3,4), new CubetteData(4), new CubetteData(1,4), new CubetteData(0,3,4), new CubetteData(0,4),
            new CubetteData(0,1,4)
        };

    void Awake()
    {
        // Keeps the verified data alive into the next scene. Reset is how it is removed.
        DontDestroyOnLoad(this);
    }

    public void Reset()
    {
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// FaceColorData[i] is faceColors[CheckOrder[i]]. For example, i = 0 reads element 26. Each
    /// element must parse as an int, and faceColors needs at least 54 entries.
    /// </summary>
    private void  SaveForNextScene(string cubeString, ArrayList faceColors)
    {
        FaceColorData = new int[54];
        for (int i = 0; i < FaceColorData.Length; i++)
        {
            FaceColorData[i] = int.Parse(faceColors[CheckOrder[i]].ToString());
        }
        verifiedCube = cubeString;
    }

    /// <summary>
    /// Appends six blocks of nine in the order 0-8, 27-35, 18-26, 45-53, 9-17, 36-44. Each
    /// element's text must name a StickerColor, or Enum.Parse throws.
    /// </summary>
    private String GenerateString(ArrayList faceColors)
    {
        string cubeString = string.Empty;
        for (int i = 0; i < 9; i++)
        {
            // Adding an enum to a string appends its name, so each sticker becomes one face
            // letter.
            cubeString += ConvertColor((StickerColor)Enum.Parse(typeof(StickerColor), faceColors[i].ToString()));
        }

        for (int i = 0; i < 9; i++)
        {
            cubeString += ConvertColor((StickerColor)Enum.Parse(typeof(StickerColor), faceColors[27 + i].ToString()));
        }

        for (int i = 0; i < 9; i++)
        {
            cubeString += ConvertColor((StickerColor)Enum.Parse(typeof(StickerColor), faceColors[18 + i].ToString()));
        }

        for (int i = 0; i < 9; i++)
        {
            cubeString += ConvertColor((StickerColor)Enum.Parse(typeof(StickerColor), faceColors[45 + i].ToString()));
        }

        for (int i = 0; i < 9; i++)
        {
            cubeString += ConvertColor((StickerColor)Enum.Parse(typeof(StickerColor), faceColors[9 + i].ToString()));
        }

        for (int i = 0; i < 9; i++)
        {
            cubeString += ConvertColor((StickerColor)Enum.Parse(typeof(StickerColor), faceColors[36 + i].ToString()));
        }

        return cubeString;
    }

    /// <summary>
    /// Maps each sticker colour to a face letter. For example, Red gives L. Any value not listed
    /// also yields U.
    /// </summary>
    private CubieColor ConvertColor(StickerColor colorConver)
    {
        switch (colorConver)
        {
            case StickerColor.White: return CubieColor.U;
            case StickerColor.Red: return CubieColor.L;
            case StickerColor.Blue: return CubieColor.F;
            case StickerColor.Orange: return CubieColor.R;
            case StickerColor.Green: return CubieColor.B;
            case StickerColor.Yellow: return CubieColor.D;                      
        }
        return CubieColor.U;
    }

    public short Verify(ArrayList faceColors)
    {
        string cubeString = GenerateString(faceColors);
        // A solved cube returns -7 before any other check, so it is never saved.
        if (cubeString == "UUUUUUUUURRRRRRRRRFFFFFFFFFDDDDDDDDDLLLLLLLLLBBBBBBBBB")
        {
            return -7;
        }
        int [] colorSum = new int[6];
        try
        {
            // Each character is parsed back to a CubieColor index. Any parse failure is logged and
            // returns -1.
            for (int i = 0; i < 54; i++)
            {
                colorSum[(int)Enum.Parse(typeof(CubieColor), cubeString[i].ToString())]++;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(e); 
            return -1;
        }

        for (int i = 0; i <  colorSum.Length; i++)
        {
            // Each of the six letters must appear exactly 9 times. For example, 10 U and 8 F
            // return -1.
            if ( colorSum[i] != 9)
            {
                return -1;
            }
        }

        FaceCube fcCers = new FaceCube(cubeString); // convert to U R F D L B order used by kociemba

        CubieCube cc = fcCers.toCubieCube();    // convert to useable format
      
        // A nonzero result is returned to the caller unchanged, and nothing is saved.
        short verify =  (short)cc.verify();   // return a value to check if its a valid cube position
        if (verify == 0)
        {
            SaveForNextScene(cubeString, faceColors);
        }
        return verify;
    }

    public string Solve()
    {
        return Search.solution(verifiedCube, MAX);
    }

}
