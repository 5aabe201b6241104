/*
 * A player weapon with the same straight primary shot as the first gun. Its charged shot flies at
 * a set velocity instead, and it grows and deals damage according to the clamped power fraction.
 * attch2_ReadyAnim shows and scales the whole power bar while charging.
 */
using UnityEngine;

public class script_player_gun2 : script_weapon {
	public Transform prefab_bullet;
	public Transform prefab_bullet2;
	private Transform gunAim;
	private Transform gunFire;
	private Transform gunFire2;
	private Transform powerBar;
	public float power_max=4;
	void Start () {
		this.gunAim = transform.Find("gun_aim");
		this.gunFire = transform.Find("gun_fire");
		this.gunFire2 = transform.Find("gun_fire2");
		this.powerBar = transform.Find("gun_fire2/powerBar");
		this.powerBar.gameObject.SetActive(false);
	}

	void Update () {
	}
	public override bool canAttack{
		get{
			return true;
		}
	}
	
	public override bool canAttack2{
		get{
			return true;
		}
	}
	
	public override bool attck(){
		if(this.powerBar.gameObject.activeSelf){
			this.powerBar.gameObject.SetActive(false);
		}
		if(!this.canAttack){
			return false;
		}
		script_audio.instance.play_weapon_3_shoot();
		float dirRightLeft=Mathf.Sign(transform.lossyScale.x);
		Transform tranShoot=Instantiate(this.prefab_bullet) as Transform;
		script_shoot shoot=tranShoot.GetComponent<script_shoot>();
		
		tranShoot.position=gunFire.position;
		tranShoot.rotation=Quaternion.Euler(0,0,dirRightLeft*gunFire.rotation.eulerAngles.z);
		tranShoot.localScale=new Vector3(dirRightLeft*tranShoot.localScale.x,tranShoot.localScale.y,tranShoot.localScale.z);
		
		float rotationZ=Mathf.Deg2Rad*gunFire.rotation.eulerAngles.z;
		tranShoot.rigidbody2D.velocity=new Vector2(dirRightLeft*shoot.speed*Mathf.Cos(rotationZ),shoot.speed*Mathf.Sin(rotationZ));
		return true;
		
	}
	public override bool attck2(float power){
		if(!this.canAttack2){
			return false;
		}
		script_audio.instance.play_weapon_3_shoot();
		float dirRightLeft=Mathf.Sign(transform.lossyScale.x);
		Transform tranShoot=Instantiate(this.prefab_bullet2) as Transform;
		script_shoot shoot=tranShoot.GetComponent<script_shoot>();
		
		tranShoot.position=gunFire2.position;
		tranShoot.rotation=Quaternion.Euler(0,0,dirRightLeft*gunFire.rotation.eulerAngles.z);
		
		float rotationZ=Mathf.Deg2Rad*gunFire2.rotation.eulerAngles.z;
		power=Mathf.Clamp(power,1,power_max)/power_max;
		// The bullet grows by up to 0.4 on x and y: a unit bullet becomes 1.4 at full power, or
		// 1.1 at power 1 with power_max 4.
		tranShoot.localScale=new Vector3(dirRightLeft*(tranShoot.localScale.x+0.4f*power),tranShoot.localScale.y+ 0.4f*power,tranShoot.localScale.z);
		// Damage is scaled by the fraction and truncated, so 10 at 0.25 becomes 2.
		shoot.damage=(int)(shoot.damage*power);
		tranShoot.rigidbody2D.velocity=new Vector2(dirRightLeft*shoot.speed*Mathf.Cos(rotationZ),shoot.speed*Mathf.Sin(rotationZ));
		
		
		this.powerBar.gameObject.SetActive(false);
		return true;
	}
	public override void attch2_ReadyAnim(float power){
		
		if(!this.powerBar.gameObject.activeSelf){
			this.powerBar.gameObject.SetActive(true);
		}
		power=Mathf.Clamp(power,1,power_max)/power_max;
		// The whole bar object is scaled here, and Update does no flip correction.
		powerBar.localScale=new Vector3(1f*power,1,1);
		
	}
}
