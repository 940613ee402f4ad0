/*
 * Looks up sprites by exact name and destroys the main menu object.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour 
{
	public Sprite[] sprites;
	
    void DestroyMainMenu()
	{
		Destroy(GameObject.FindWithTag("MainMenu"));
	}	
	
    internal Sprite GetSprite(string name)
	{
		for(int i=0; i<sprites.Length; i++)
        {
			if(sprites[i].name.Equals(name))
				return sprites[i];
        }

		// No match yields null.
		return null;
	}
}
