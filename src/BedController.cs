using UnityEngine;

/// <summary>
/// The mermaid bed's sleep use. DecorationController switches it on (enabled) once the bed is unlocked.
/// </summary>
public class BedController : MonoBehaviour
{
}
