using UnityEngine;

public class BananaTc : MonoBehaviour {
	
	public float BananaForceUp=1000f;

	private bool m_seen;

	void Start () 
	{
		Init();
		// Init must run first so the banana starts at the player and inherits its velocity before
		// the upward push is added.
		rigidbody.AddForce(Vector3.up * BananaForceUp);
	}
	void Update () 
	{
		transform.Rotate(Vector3.back * (transform.localRotation.z + Time.deltaTime * 1000f));
		
		// Bananas that leave the view are destroyed, so misses do not pile up. One not drawn yet
		// has not been seen, so it is kept.
		if(renderer.isVisible){
			m_seen = true;
		}else if(m_seen){
			Destroy( gameObject );
		}
	}

	private void Init(){
		GameObject monkey = GameObject.Find("Player");
		if( null != monkey ){
			transform.position = new Vector3(monkey.transform.position.x + 0.25f, monkey.transform.position.y + 1f, monkey.transform.position.z - 1f);
			rigidbody.velocity = new Vector3(monkey.rigidbody.velocity.x, monkey.rigidbody.velocity.y, monkey.rigidbody.velocity.z);
			
			Debug.Log("Banana created on: " + transform.position.ToString());
		}
	}
}
