/*
 * While isActive, eases this object's x toward the target's x clamped to ±14, offset by 3 or −3 by
 * IsHomeBall; y and z never change.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	float speed = 2.0f;
	public GameObject objectToFollow;
	public bool isActive;
	
	void Update () {
		if (isActive) {
			float interpolation = speed * Time.deltaTime;
			
			float xPos = objectToFollow.transform.position.x;
			float xOffset = (MatchController.instance.IsHomeBall ? 3 : -3);
			
			Vector3 position = this.transform.position;
			if (xPos > 14) {
				xPos = 14;
			}
			if (xPos < -14) {
				xPos = -14;
			}
			// At speed 2 and 60 fps, each frame closes about 3% of the gap.
			position.x =  Mathf.Lerp (this.transform.position.x, xPos + xOffset, interpolation); 
			
			this.transform.position = position;
		}
	}
}
