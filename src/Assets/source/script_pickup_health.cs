/*
 * A health pickup that falls inside a carrier object and moves onto the ground when it lands. It
 * heals the player on contact and removes itself after ten seconds.
 */
using UnityEngine;

public class script_pickup_health : MonoBehaviour {
	public int healthBonus;
	private Animator anim;
	private bool landed;
	private Transform ground;
	// Use this for initialization
	void Awake () {
		this.anim=transform.root.GetComponent<Animator>();
		this.ground=GameObject.Find(app.name_grounds).transform;
		
	}
	void Start () {
		this.Invoke("destroy",10);
	}
	
	void destroy(){
		// Before landing, the carrier parent is destroyed along with the pickup. After landing the
		// pickup is a child of the ground, so only the pickup is destroyed.
		if(landed){
			Destroy(this.gameObject);
		}else{
			Destroy(this.transform.parent.gameObject);
		}
	}
	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag==app.tag_player){
			script_health health=other.GetComponent<script_health>();
			health.addHealth(healthBonus);
			health.UpdateHealthBar();
			script_audio.instance.play_pickup_health();
			destroy();
		}else if(other.tag==app.tag_ground && !this.landed){
			this.anim.SetTrigger(app.anim_para_land);
			GameObject carrier=this.transform.parent.gameObject;
			// The pickup is moved to the ground before the carrier is destroyed, otherwise it
			// would be destroyed with the carrier.
			transform.parent=this.ground;
			this.gameObject.AddComponent<Rigidbody2D>();
			landed=true;
			Destroy(carrier);
		}
	}
}
