using UnityEngine;

/// <summary>
/// An item a fetching challenge sends the player to. The hint arrow makes its "Sparkle" child show.
/// </summary>
public class GoAndGetItemsController : MonoBehaviour
{
	public void showSparkleEffect()
	{
		transform.Find("Sparkle").gameObject.SetActive(true);
	}
}
