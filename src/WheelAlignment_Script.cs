/*
 * Keeps a visible wheel matched to its WheelCollider every frame. A downward ray places the wheel
 * on the ground, or at full suspension droop when nothing is hit. The wheel is rotated by the
 * steer angle plus accumulated spin, and a slip prefab is spawned while sideways slip is high.
 */
using UnityEngine;
[System.Serializable]
public class WheelAlignment_Script : MonoBehaviour {
	public WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;
	private float RotationValue= 0.0f;
	 
	public void Update () {
		RaycastHit hit = new RaycastHit();  
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		// The ray reaches suspension plus radius, so a hit means the tyre touches ground; the
		// centre is then set one radius above the hit.
		if ( Physics.Raycast (ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius) ) { 
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		} else { 
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance); 
		}
		
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler( RotationValue, CorrespondingCollider.steerAngle, 0 );
		// rpm times 6 gives degrees per second (360/60), so 100 rpm adds 600 degrees each second.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime; 
		WheelHit CorrespondingGroundHit = new WheelHit();
		CorrespondingCollider.GetGroundHit( out CorrespondingGroundHit );
		// A new prefab is instantiated on every frame the slip stays above 2.
		if ( ( Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 2.0f ) && SlipPrefab ) {
		Instantiate( SlipPrefab, CorrespondingGroundHit.point , Quaternion.identity );
		
			
		}
	}




}
