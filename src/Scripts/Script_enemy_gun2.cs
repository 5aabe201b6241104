/*
 * Holds one ready projectile at the gun_fire child and throws it. Update calls fireReady while
 * bulletCount is positive and nothing is ready. attck only sets the gun angle to -40, and
 * animation events then call fire to release the projectile and fireEnd to lower the gun.
 * bulletCount starts at 1 and nothing in this class raises it, so it throws once.
 */
using UnityEngine;

public class Script_enemy_gun2 : script_weapon {
	public Transform prefab_bullet;
	Transform gunFire;
	Animator animBody;
	Transform player = null;
	Transform tranShoot;
	bool isFireReady;
	int bulletCount = 1;
	
	// Use this for initialization
	void Start () {
		gunFire = transform.Find("gun_fire");
		animBody = GetComponent<Animator>();
		animBody.SetFloat(app.anim_para_gun_angle, 0);
		
		GameObject g = GameObject.Find(app.name_player);
		if(g != null)player = g.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(bulletCount > 0 && !isFireReady) fireReady();
	}
	
	/// <summary>
	/// Needs a bullet left and one parented and ready.
	/// </summary>
	public override bool canAttack{ get{ return bulletCount > 0 && isFireReady; } }
	public override bool canAttack2{ get{ return false; } }
	public override bool attck(){
		if(!canAttack) return false;
		
		// 무기 각도
		animBody.SetFloat(app.anim_para_gun_angle, -40);
		return true;
	}
	public override bool attck2(float power){ return false; }
	
	// 애니매이션에서 사용한다
	public void fireReady(){
		float flip = Mathf.Sign(transform.lossyScale.x);
		tranShoot = Instantiate(prefab_bullet) as Transform;
		tranShoot.parent = gunFire;
		tranShoot.localPosition = Vector3.zero;
		tranShoot.rotation = Quaternion.Euler(0f, 0f, flip * gunFire.rotation.eulerAngles.z);
		tranShoot.localScale = new Vector3(flip*tranShoot.localScale.x, tranShoot.localScale.y, tranShoot.localScale.z);
		isFireReady = true;
	}
	
	// 애니매이션에서 사용한다
	public void fire(){
		// fireReady() 상태가 아니면 넘어간다
		if(!isFireReady) return;
		
		// player 가 없으면 넘어간다.
		if(player == null) return;
		
		float d = Mathf.Abs(transform.position.x - player.position.x);
		
		float flip = Mathf.Sign(transform.lossyScale.x);
		script_shoot s = tranShoot.GetComponent<script_shoot>();
		float a = Mathf.Deg2Rad * gunFire.rotation.eulerAngles.z;
		tranShoot.parent = null;
		// x
		tranShoot.localScale = new Vector3(flip*prefab_bullet.localScale.x, prefab_bullet.localScale.y, prefab_bullet.localScale.z);
		// rigidbody2D
		if(tranShoot.rigidbody2D == null) tranShoot.gameObject.AddComponent<Rigidbody2D>();
		
		// The impulse grows with horizontal distance to the player through d*0.05, so d = 20 gives
		// a factor of 1 and d = 10 gives half.
		tranShoot.rigidbody2D.AddForce(new Vector2(flip*s.speed*Mathf.Cos(a)*d*0.05f, s.speed*Mathf.Sin(a)*d*0.05f), ForceMode2D.Impulse);
		tranShoot.GetComponent<script_shoot>().timer_Explode();
		
		bulletCount--;
		isFireReady = false;
	}
	
	// 애니매이션에서 사용한다
	public void fireEnd(){
		animBody.SetFloat(app.anim_para_gun_angle, 0);
	}
}
