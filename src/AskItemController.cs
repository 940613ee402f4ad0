using UnityEngine;

/// <summary>
/// A creature that asks the player for an item. The hint arrow makes its "Sparkle" child show.
/// </summary>
public class AskItemController : MonoBehaviour
{
	public void showSparkleEffect()
	{
		transform.Find("Sparkle").gameObject.SetActive(true);
	}
}
