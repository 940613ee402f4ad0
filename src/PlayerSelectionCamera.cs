using UnityEngine;

/// <summary>
/// Marks the menu scene's main camera that moves between the menus' camera positions (iTween does
/// the moving). The menu listeners only look it up.
/// </summary>
public class PlayerSelectionCamera : MonoBehaviour
{
}
