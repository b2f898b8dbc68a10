/*
 * Static helpers for clamped substrings, for splitting a file name at its last dot, and for a
 * screen-width tablet check.
 */
using UnityEngine;

public class Utilities
{
    public static string Substring(string data, int start, int end) {
        if((data.Length == 0) || (start > end)) {
            return string.Empty;
        }

        // Example: Substring("abc", -2, 10) clamps the bounds to 0 and 3 and returns "abc".
        int adjustedStart = (start < 0) ? 0 : start;
        int adjustedEnd = (end > data.Length) ? data.Length : end;

        return data.Substring(adjustedStart, adjustedEnd - adjustedStart);
    }

    public static string GetFileExtension(string fileName) {
        if (string.IsNullOrEmpty(fileName)) {
            return null;
        }

        int index = fileName.LastIndexOf('.');
        // Requiring index > 0 means a name whose only dot comes first, like ".config", has no
        // extension; "file." gives an empty string.
        if (index > 0) {
            return Utilities.Substring(fileName, index + 1, fileName.Length);
        }

        return null;
    }

    public static string GetFileNameNoExtension(string fileName) {
        if (Object.ReferenceEquals(fileName, null)) {
            return null;
        }
        else if (fileName.Length == 0) {
            return string.Empty;
        }

        int index = fileName.LastIndexOf('.');
        if (index > 0) {
            return Utilities.Substring(fileName, 0, index);
        }

        return fileName.Clone() as string;
    }
    
    public static bool DeviceIsTablet()
    {
    	// This is the width in inches, not a diagonal: 1536 pixels at 264 dpi gives about 5.8,
    	// which counts as a tablet.
    	float screenDiagonal = Screen.width/Screen.dpi;
    	
    	if(screenDiagonal > 3.0) // Tablet detection quickly, more than 3 inches wide
    	{
    		return true;
    	}
    	
    	return false;
    }
}
