using UnityEngine;

public class WaypointCam : MonoBehaviour {

	/// <summary>
	/// Static, so all WaypointCam instances share one array; whichever last runs Awake or draws
	/// gizmos overwrites it.
	/// </summary>
	public static Transform[] waypoints;
	public Color WaypointsColor = new Color (1, 0, 0, 1);
	public bool draw = true;

	void Awake(){
		// GetComponentsInChildren includes this object's own Transform, so the parent counts as a
		// waypoint too.
		waypoints = this.gameObject.GetComponentsInChildren<Transform> ();
	}

	void OnDrawGizmos(){

		if (draw) {
			// Refilled on every gizmo draw, so added or moved children show in the editor without
			// entering play mode.
			waypoints = this.gameObject.GetComponentsInChildren<Transform> ();
			foreach (Transform t in waypoints) {
				Gizmos.color = WaypointsColor;
				Gizmos.DrawSphere (t.position, 1f);
				Gizmos.color = WaypointsColor;
				Gizmos.DrawWireSphere (t.position, 6f);
			}
		}

	}
}
