/*
 * Fires one bullet for each attck call, spread over three frames. Step 0 sets the gun angle toward
 * the player, step 1 plays the sound and launches a bullet from gun_fire, step 2 waits one second
 * and resets the angle, and -1 is idle.
 */
using UnityEngine;

public class Script_enemy_gun1 : script_weapon {
	public Transform prefab_bullet;
	float shootTime;
	Transform gunFire;
	int shootStep = -1;
	Animator animBody;
	Transform player = null;
	
	// Use this for initialization
	void Start () {
		gunFire = transform.Find("gun_fire");
		animBody = GetComponent<Animator>();
		
		shootStep = -1;
		
		GameObject g = GameObject.Find(app.name_player);
		if(g != null)player = g.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(shootStep == 0){
			// 무기 각도
			float tX = transform.position.x - player.position.x;
			float tY = transform.position.y - player.position.y;
			animBody.SetFloat(app.anim_para_gun_angle, app.getWeapon_RZ(tX, tY));
			shootStep = 1;
		}
		else if(shootStep == 1){
			// play sound
			script_audio.instance.play_weapon_1_shoot();
			
			// Sign of the world x scale, which is -1 when the owner is mirrored.
			float flip = Mathf.Sign(transform.lossyScale.x);
			Transform t = Instantiate(prefab_bullet) as Transform;
			script_shoot ss = t.GetComponent<script_shoot>();
			t.position = gunFire.position;
			t.rotation = Quaternion.Euler(0f, 0f, flip*gunFire.rotation.eulerAngles.z);
			t.localScale = new Vector3(flip*t.localScale.x, t.localScale.y, t.localScale.z);
			
			float a = Mathf.Deg2Rad * gunFire.rotation.eulerAngles.z;
			// Velocity follows the muzzle angle and the facing sign, so 30 degrees and speed 10
			// facing left gives (-8.66, 5).
			t.rigidbody2D.velocity = new Vector2(flip*ss.speed*Mathf.Cos(a), (ss.speed*Mathf.Sin(a)));
			shootTime = Time.time;
			shootStep = 2;
		}
		else if(shootStep == 2){
			if(shootTime < Time.time - 1f){
				animBody.SetFloat(app.anim_para_gun_angle, 0);
				
				shootStep = -1;
			}
		}
	}
	
	/// <summary>
	/// Always true, so attck restarts the sequence even during an earlier shot.
	/// </summary>
	public override bool canAttack{ get{ return true; } }
	public override bool canAttack2{ get{ return false; } }
	public override bool attck(){
		if(!canAttack) return false;
		shootStep = 0;
		return true;
	}
	public override bool attck2(float power){ return false; }
}
