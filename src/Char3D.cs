/*
 * Displays one character by toggling child objects named after characters, keeping only the child
 * whose name matches Character active. Awake hides all children, shows the one for the stored
 * character and paints the "BtnFrontMat" material of every child renderer white. CharColor then
 * recolours those materials, and ExecuteInEditMode lets this run in the editor too.
 */
using System.Net.Mime;
using UnityEngine;
using System.Runtime.CompilerServices;
using Rect = UnityEngine.Rect;

[ExecuteInEditMode]
public class Char3D : MonoBehaviour
{
	public const char EMPTY_CHAR = '\0';
	
	public char Character
	{
		get { return visibleChar; }
		set
		{
			// Setting the same character is ignored, so the active child is not toggled again.
			if ( value == visibleChar )
			{
				return;
			}
			
			setCharacter( value );
		}
	}

	public Color CharColor
	{
		get { return charColor; }
		set
		{
			if ( value == charColor )
			{
				return;
			}
			
			charColor = value;
			updateCharColor();
		}
	}

	// Instance Properties
	private Color charColor;
	private char visibleChar;
	
	// Performance Cache
	private Transform transCache;
	
	private void Awake()
	{
		int numChildren = getTransform().childCount;
		for ( int child = 0; child < numChildren; ++child )
		{
			getTransform().GetChild( child ).gameObject.SetActive( false );
		}
		
		setCharacter( visibleChar );
		
		charColor = Color.white;
		updateCharColor();
	}
	
	private void setCharacter( char newChar )
	{
		// The old child is hidden before the new one is shown, so Awake's call with the same
		// character still ends with it visible.
		setCharacterVisibility( visibleChar, false );
		setCharacterVisibility( newChar, true );
		
		visibleChar = newChar;
	}
	
	private void setCharacterVisibility( char character, bool visible )
	{
		// Find looks at direct children by name, and a missing name is skipped, so an unknown
		// character only hides the previous one.
		Transform charObj = getTransform().Find( character.ToString() );
		if ( charObj != null && charObj != transCache )
		{
			charObj.gameObject.SetActive( visible );
		}
	}
	
	private Transform getTransform()
	{
		if ( transCache == null )
		{
			transCache = transform;
		}
		return transCache;
	}

	private void updateCharColor()
	{
		// Inactive children are included, so hidden characters already carry the colour when they
		// are shown.
		Renderer[] rends = GetComponentsInChildren<Renderer>( true );
		foreach ( Renderer rend in rends )
		{
			Material mat = findMaterialByName( rend, "BtnFrontMat" );
			if ( mat != null )
			{
				mat.color = charColor;
			}
		}
	}

	private Material findMaterialByName( Renderer rend, string name )
	{
		if ( rend == null )
		{
			return null;
		}

		// Renderer.materials returns per-renderer instances, so recolouring does not change the
		// shared material asset.
		Material[] mats = rend.materials;
		foreach ( Material mat in mats )
		{
			// A prefix match, so instance names such as "BtnFrontMat (Instance)" still match.
			if ( mat.name.IndexOf( name ) == 0 )
			{
				return mat;
			}
		}

		// Logged once for each renderer that lacks the material, including renderers on inactive
		// children.
		Debug.LogError( "Material not found: " + name );
		return null;
	}
}
