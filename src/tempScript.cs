/*
 * At Start, sets the attached Image's sprite from a texture and a crop picked by the GameObject's
 * name; any other name leaves the Image unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class tempScript : MonoBehaviour {
	public Texture2D img1;
	public Texture2D img2;
	public Texture2D img3;
	public Texture2D img4;
	void Start () {
		if (gameObject.name.Equals ("img1")) {
			Image image = gameObject.GetComponent<Image> ();
			// Takes a fixed 250 by 200 region from the texture's origin, with the pivot at its
			// centre.
			Sprite sprite = Sprite.Create (img1, new Rect (0, 0, 250, 200), new Vector2 (0.5f, 0.5f));
			image.sprite = sprite;
		} else if (gameObject.name.Equals ("img4")) {
			Image image = gameObject.GetComponent<Image> ();
			// Uses the whole texture, so any size fits.
			Sprite sprite = Sprite.Create (img4, new Rect (0, 0, img4.width, img4.height), new Vector2 (0.5f, 0.5f));
			image.sprite = sprite;
		} else if (gameObject.name.Equals ("img2")) {
			Image image = gameObject.GetComponent<Image> ();
			// Sizes img2 to the Image's current sprite texture; Apply then pushes the change to
			// the GPU.
			img2.Resize (image.sprite.texture.width, image.sprite.texture.height);
			img2.Apply ();

			Sprite sprite = Sprite.Create (img1, new Rect (0, 0, img2.width, img2.height), new Vector2 (0.5f, 0.5f));
			image.sprite = sprite;

		} else if (gameObject.name.Equals ("img3")) {
			Image image = gameObject.GetComponent<Image> ();
			// Fixes img3 at 250 by 200 before its size sets the crop rectangle.
			img3.Resize (250, 200);
			img3.Apply ();
			Sprite sprite = Sprite.Create (img1, new Rect (0, 0, img3.width, img3.height), new Vector2 (0.5f, 0.5f));
			image.sprite = sprite;
		}
	}
	

}
