/*
 * Builds a quad matching the screen's aspect ratio on this object's mesh and shows one texture
 * from the backgrounds list on it, stepping to the next texture on the "b" key or on a single
 * touch that ends in a given region.
 */
using UnityEngine;
using System.Collections.Generic;

public class Background : MonoBehaviour
{
    public List<Texture2D> backgrounds;
    private int index;

    // Use this for initialization
    void Start()
    {
        index = 0;

        GetComponent<Camera>().nearClipPlane = 0f;
        GetComponent<Camera>().farClipPlane = 0.01f;

        float height = 1f;
        // Height is fixed at 1, so width equals the aspect ratio; a 1920x1080 screen gives width
        // 1.78.
        float width = (float)Screen.width / (float)Screen.height;

        Vector3[] vertices = {
			new Vector3(-width/2, height/2, 0f),
			new Vector3(width/2, height/2, 0),
			new Vector3(-width/2, -height/2, 0),
			new Vector3(width/2, -height/2, 0)
		};

        // Two triangles cover the quad, and the UVs map each corner to the matching texture
        // corner.
        int[] indices = { 0, 1, 2, 1, 3, 2 };
        Vector2[] uvs = { Vector2.up, Vector2.one, Vector2.zero, Vector2.right };

        Mesh msh = GetComponent<MeshFilter>().mesh;

        msh.vertices = vertices;
        msh.uv = uvs;
        msh.SetIndices(indices, MeshTopology.Triangles, 0);

        ChangeBackground();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("b") || (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended 
			&& Input.GetTouch(0).position.x > Screen.width/42 && Input.GetTouch(0).position.y < 42))
        {
            // The index wraps, so with three textures it runs 0, 1, 2, 0.
            index = index + 1 == backgrounds.Count ? 0 : index + 1;
            ChangeBackground();
        }
    }

    private void ChangeBackground()
    {
        // The backgrounds list must be non-empty, since Start shows element 0.
        GetComponent<Renderer>().material.mainTexture = backgrounds[index];
    }
}
