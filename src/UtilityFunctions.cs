using UnityEngine;

public class UtilityFunctions : MonoBehaviour {

	public static Vector3 eulerAnglesBetween(Quaternion from, Quaternion to)
	{
		//get the euler angle difference per axist between a and b
		Vector3 delta = to.eulerAngles - from.eulerAngles;
		// Euler angles are each in 0..360, so the raw difference is in -360..360; one wrap per
		// axis brings it into -180..180. For example, 350 to 10 gives -340, which wraps to +20.
		if (delta.x > 180)
			delta.x -= 360;
		else if (delta.x < -180)
			delta.x += 360;
		
		if (delta.y > 180)
			delta.y -= 360;
		else if (delta.y < -180)
			delta.y += 360;
		
		if (delta.z > 180)
			delta.z -= 360;
		else if (delta.z < -180)
			delta.z += 360;
		
		return delta;
	}
	/// <summary>
	/// Maps OldValue linearly between ranges, e.g. 5 in 0..10 to 100..200 gives 150. The result is
	/// not clamped, and OldMin equal to OldMax divides by zero.
	/// </summary>
	public static float scale (float OldMin, float OldMax, float NewMin, float NewMax, float OldValue)
	{
		//Calculate the range of each number range
		float OldRange = (OldMax - OldMin);
		float NewRange = (NewMax - NewMin);
		//Scale OldValue into the range of NewValue
		float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;
		return NewValue;
	}
	
	public static void lookAtTarget(Transform obj, Transform target, float rotateSpeed)
	{
		//Vector3.LookRotation converts direction vector into rotation.
		Quaternion temprotation = Quaternion.LookRotation (target.position - obj.position);
		
		//Taking only EULER X and Y angles and Z straight.
		temprotation = Quaternion.Euler (temprotation.eulerAngles.x, temprotation.eulerAngles.y, 0);
		
		
		// The fraction deltaTime*rotateSpeed gives a frame-rate-scaled ease toward the target, not
		// a constant angular speed; at 1 or more it snaps.
		obj.rotation = Quaternion.Slerp (obj.rotation, temprotation, Time.deltaTime * rotateSpeed); 
		
	}
	
	/// <summary>
	/// Same as lookAtTarget but keeps the pitch at zero, so the object only turns around the
	/// vertical axis.
	/// </summary>
	public static void lookAtTargetHorizontal(Transform obj, Transform target, float rotateSpeed)
	{
		//Vector3.LookRotation converts direction vector into rotation.
		Quaternion temprotation = Quaternion.LookRotation (target.position - obj.position);
		
		//Taking only EULER Y angles and Z straight.
		temprotation = Quaternion.Euler (0, temprotation.eulerAngles.y, 0);
		
		//Quaternion.Slerp. Sphirical interpolation. Internally converts rotation into Quaternions.
		obj.rotation = Quaternion.Slerp (obj.rotation, temprotation, Time.deltaTime * rotateSpeed); 
		
	}
}
