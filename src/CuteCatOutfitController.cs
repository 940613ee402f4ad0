using UnityEngine;

/// <summary>
/// Shows a cute cat's outfit pieces: one of its hats or glasses by number, and its shoes.
/// </summary>
public class CuteCatOutfitController : MonoBehaviour
{
	public GameObject[] hats;
	public GameObject[] glasses;
	public GameObject shoes;

	public void showHat(int hatID)
	{
		showOne(hats, hatID);
	}

	public void showGlasses(int glassesID)
	{
		showOne(glasses, glassesID);
	}

	public void showShoes()
	{
		shoes.SetActive(true);
	}

	void showOne(GameObject[] items, int id)
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].SetActive(i == id);
		}
	}
}
