/*
 * A box pushed up, right and along negative z on Start. It freezes on touching a water plane and
 * never follows.
 */
using UnityEngine;

public class TugboatBox : Hazard {
	
	void Start() {
		rigidbody.AddForce(Vector3.up  * 50f);
		rigidbody.AddForce(Vector3.right * 1000f);
		rigidbody.AddForce(Vector3.back * 650f);
	}
	
	protected override void OnCollide(Collider _collider) {
		if(_collider.name.Contains("obj_water_plane_")) {
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
	}
	
	protected override void Follow() {
	}
}
