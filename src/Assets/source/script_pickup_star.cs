/*
 * A star pickup that drops, lands and times out like the health pickup, but adds starScore to the
 * score when the player touches it.
 */
using UnityEngine;

public class Script_pickup_star : MonoBehaviour {

	private Animator anim;
	public int starScore=20;
	private bool landed;
	private Transform ground;
	
	void Awake(){
		this.anim=transform.root.GetComponent<Animator>();
		this.ground=GameObject.Find(app.name_grounds).transform;
	}
	// Use this for initialization
	void Start () {
		this.Invoke("destroy",10);
	}
	
	void destroy(){
		if(landed){
			Destroy(this.gameObject);
		}else{
			Destroy(this.transform.parent.gameObject);
		}
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag==app.tag_player){
			script_audio.instance.play_pickup_bullet();
			app.addScore(this.starScore);
			this.destroy();
		}else if(other.tag==app.tag_ground && !this.landed){
			
			this.anim.SetTrigger(app.anim_para_land);
			// The carrier is saved before moving to the ground; unlike the health pickup, no
			// Rigidbody2D is added on landing.
			GameObject carrier=this.transform.parent.gameObject;
			transform.parent=this.ground;
			landed=true;
			Destroy(carrier);
		}
	}
}
