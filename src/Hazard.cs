using UnityEngine;

/// <summary>
/// Base of the water race's hazards. Each frame Follow() then InternalUpdate(). A trigger contact goes
/// to OnCollide; PlayerWater is punished once and a banana bananizes the hazard once.
/// </summary>
public class Hazard : MonoBehaviour {
	
	public float HazardBoostAtHit = -5f;
	
	protected bool m_bananized;
	
	private bool m_punished;
	
	void Update() {
		Follow();
		InternalUpdate();
	}
	
	void OnTriggerEnter(Collider collisionInfo) {
		OnCollide(collisionInfo);
		
		if(!m_punished && collisionInfo.name == "PlayerWater") {
			m_punished = true;
			Punish();
		}
		
		// Name matching uses Contains, as Bird does, so banana clones match too.
		if(!m_bananized && collisionInfo.name.Contains("obj_banana")) {
			m_bananized = true;
			Bananized();
		}
	}
	
	/// <summary>
	/// Keeps the hazard level with the player in z, so the player meets it.
	/// </summary>
	protected virtual void Follow() {
		GameObject goPlayer = GameObject.Find("PlayerWater");
		
		if(null != goPlayer) {
			transform.position = new Vector3(transform.position.x, transform.position.y, goPlayer.transform.position.z);
		}
	}
	
	protected virtual void InternalUpdate() {
	}
	
	protected virtual void OnCollide(Collider _collider) {
	}
	
	protected virtual void Punish() {
		GameObject goPlayer = GameObject.Find("PlayerWater");
		
		if(null != goPlayer) {
			goPlayer.GetComponent<PlayerWater>().HazardBoost = HazardBoostAtHit;
			Punished();
		}
	}
	
	protected virtual void Punished() {
	}
	
	/// <summary>
	/// A bananized hazard is knocked out of the race.
	/// </summary>
	protected virtual void Bananized() {
		Destroy(gameObject);
	}
}
