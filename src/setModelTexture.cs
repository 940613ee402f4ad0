/*
 * Destroys itself five seconds after Start; setTexture puts a texture on the first child
 * MeshRenderer's shared material.
 */
using UnityEngine;

public class setModelTexture : MonoBehaviour {

	void Start () {
		Destroy (this.gameObject, 5.0f);
	}
	public void setTexture(Texture texture)
	{
		MeshRenderer meshRenderer = gameObject.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;
		meshRenderer.sharedMaterial.mainTexture = texture;

	}

}
