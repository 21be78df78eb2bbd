/*
 * A small kinematic sphere that rides the track ahead of the cart at CartLead and forwards its
 * trigger contacts with dodge objects as events. InitDetector must run before Update, which uses
 * TM.
 */
using UnityEngine;

public class DodgeObjectDetector : MonoBehaviour {
	public delegate void DodgeDetected(DodgeObject DO);
	public event DodgeDetected DetectorEvent;
	public event DodgeDetected DetectorEventExit;
	
	public float CartLead, ActualLeadDistance;
	
	public TrackManagement TM;

	public void InitDetector(float cartLead, TrackManagement tm) {

		TM = tm;
		
		CartLead = cartLead;
		
		gameObject.layer = 9;
		
		// Trigger callbacks need a rigidbody, and continuous detection stops the tiny sphere from
		// passing obstacles between steps.
		Rigidbody rig = gameObject.AddComponent<Rigidbody>();
		rig.isKinematic = true;
		rig.collisionDetectionMode = CollisionDetectionMode.Continuous;
		SphereCollider sphere = gameObject.AddComponent<SphereCollider>();
		sphere.radius = 0.02f;
	}
	
	void Update() {
		// Eases the lead distance toward CartLead instead of jumping straight to it.
		ActualLeadDistance = Mathf.Lerp(ActualLeadDistance, CartLead, Time.deltaTime);
		
		transform.position = TM.CartPosition(ActualLeadDistance);
		transform.rotation = TM.CartRotation(ActualLeadDistance);
	}
	
	public void AvoidObject(DodgeObject DO) {
		if (DetectorEvent != null) {
			DetectorEvent(DO);
		}
	}
	
	public void AvoidObjectExit(DodgeObject DO) {
		if(DetectorEventExit != null) {
			DetectorEventExit(DO);
		}
	}
}
