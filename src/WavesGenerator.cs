/*
 * Moves each mesh vertex up and down on a sine wave every frame, with the phase shifted by the
 * vertex's own position.
 */
using UnityEngine;

public class WavesGenerator : MonoBehaviour {
	private float scale = 10.0F;
	private float speed = 1.0F;
	private Vector3[] baseHeight;
	
	// Update is called once per frame
	void Update () {
		
		Mesh mesh = GetComponent<MeshFilter> ().mesh;
		
		// Caches the rest positions once, so offsets never build up across frames.
		if (baseHeight == null)
			baseHeight = mesh.vertices;
		
		Vector3[] vertices = new Vector3[baseHeight.Length];
		for (int i=0; i<vertices.Length; i++) {
			Vector3 vertex = baseHeight [i];
			vertex.y += Mathf.Sin (Time.time * speed + baseHeight [i].x + baseHeight [i].y + baseHeight [i].z) * scale;
			vertices [i] = vertex;
		}
		mesh.vertices = vertices;
		mesh.RecalculateNormals ();
	}
		
}
