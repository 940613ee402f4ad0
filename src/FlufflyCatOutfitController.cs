using UnityEngine;

/// <summary>
/// Shows a fluffy cat's shoes.
/// </summary>
public class FlufflyCatOutfitController : MonoBehaviour
{
	public GameObject shoes;

	public void showShoes()
	{
		shoes.SetActive(true);
	}
}
