// Stand-in for the TextureScale helper script (the Unify Community wiki's texture resizer), written for this
// project: resizes a Texture2D's pixels in place by bilinear sampling.
using UnityEngine;

public class TextureScale
{
	/// <summary>
	/// Resizes tex to newWidth x newHeight, each new pixel blended from the four source pixels around
	/// its centre. The texture keeps its format; its pixels are replaced and applied.
	/// </summary>
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		if (tex == null || newWidth <= 0 || newHeight <= 0)
		{
			Debug.LogError("TextureScale.Bilinear: no texture or an empty size.");
			return;
		}
		int oldWidth = tex.width;
		int oldHeight = tex.height;
		Color[] source = tex.GetPixels();
		Color[] result = new Color[newWidth * newHeight];

		float ratioX = (float)oldWidth / newWidth;
		float ratioY = (float)oldHeight / newHeight;

		for (int y = 0; y < newHeight; y++)
		{
			// Centre of the new pixel in source pixel coordinates.
			float sy = (y + 0.5f) * ratioY - 0.5f;
			if (sy < 0f) sy = 0f;
			if (sy > oldHeight - 1) sy = oldHeight - 1;
			int y0 = (int)sy;
			int y1 = y0 + 1 < oldHeight ? y0 + 1 : y0;
			float fy = sy - y0;

			for (int x = 0; x < newWidth; x++)
			{
				float sx = (x + 0.5f) * ratioX - 0.5f;
				if (sx < 0f) sx = 0f;
				if (sx > oldWidth - 1) sx = oldWidth - 1;
				int x0 = (int)sx;
				int x1 = x0 + 1 < oldWidth ? x0 + 1 : x0;
				float fx = sx - x0;

				Color bottom = Mix(source[y0 * oldWidth + x0], source[y0 * oldWidth + x1], fx);
				Color top = Mix(source[y1 * oldWidth + x0], source[y1 * oldWidth + x1], fx);
				result[y * newWidth + x] = Mix(bottom, top, fy);
			}
		}

		tex.Resize(newWidth, newHeight);
		tex.SetPixels(result);
		tex.Apply();
	}

	private static Color Mix(Color a, Color b, float t)
	{
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}
