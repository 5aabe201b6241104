/*
 * Shared player base: facing is 1 or -1, and Flip negates it and mirrors localScale.x.
 */
using UnityEngine;

public class Script_player : MonoBehaviour {
	protected float faceDirection = 1f;
	
	void Start() {
	
	}
	
	void Update() {
	
	}

	public void Flip() {
		faceDirection *= -1;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
