/*
 * A spread-shot player weapon that holds up to five bullets parked at the muzzle. attch2_ReadyAnim
 * loads one bullet per slot index, each at a fixed angle. Each attack only starts the fire
 * animation. fireOn releases every loaded bullet with an impulse and starts its explosion timer.
 * 0.4 s later fireEnd forgets the bullets and loads a new centre bullet.
 */
using UnityEngine;

public class script_player_gun3 : script_weapon {
	public Transform prefab_bullet;
	private Transform gunFire;
	private bool isReady;
	public float power_max=4;
	private Transform[] tranShoots=new Transform[5];
	private Animator anim;
	
	
	void Start () {
		this.anim=GetComponent<Animator>();
		this.gunFire = transform.Find("gun_fire");
		this.fireReady(0);
	}
	
	void Update () {
	}
	
	public override bool canAttack{
		get{
			// Both attacks need isReady, which fireReady sets and a successful attack clears.
			return isReady;
		}
	}
	
	public override bool canAttack2{
		get{
			return isReady;
		}
	}
	
	public override bool attck(){
		if(!this.canAttack){
			return false;
		}
		
		anim.SetFloat(app.anim_para_gun_fire,1f);
		isReady=false;
		return true;
		
	}
	public override bool attck2(float power){
		if(!this.canAttack2){
			return false;
		}
		anim.SetFloat(app.anim_para_gun_fire,1f);
		isReady=false;
		return true;
	}
	public override void attch2_ReadyAnim(float power){
		// The power value is cut down to a slot index, so 2.7 loads slot 2.
		this.fireReady((int)power);
		
	}
	
	void fireReady(int index){
		isReady=true;
		// Slots 0 to 4 use angles of 0, +5, -5, +10 and -10 degrees. A filled slot or an index
		// outside 0..4 loads nothing, but isReady is still set.
		if(index==0 && tranShoots[0]==null){
			tranShoots[0]=this.newBullet(0f);
		}else if(index==1 && tranShoots[1]==null){
			tranShoots[1]=this.newBullet(5f);
		}else if(index==2 && tranShoots[2]==null){
			tranShoots[2]=this.newBullet(-5f);
		}else if(index==3 && tranShoots[3]==null){
			tranShoots[3]=this.newBullet(10f);
		}else if(index==4 && tranShoots[4]==null){
			tranShoots[4]=this.newBullet(-10f);
		}
		
	}
	private Transform newBullet(float offsetRZ){
		float dirRightLeft=Mathf.Sign(transform.lossyScale.x);
		Transform tranShoot=Instantiate(this.prefab_bullet) as Transform;
		// Until fired, the bullets stay children of the muzzle, so they move and turn with the
		// gun.
		tranShoot.parent=this.gunFire;
		tranShoot.localPosition=Vector3.zero;
		tranShoot.localRotation=Quaternion.Euler(0,0,offsetRZ);
		tranShoot.localScale=new Vector3(dirRightLeft*tranShoot.localScale.x,tranShoot.localScale.y,tranShoot.localScale.z);
		
		return tranShoot;
	}
	
	public void fireOn(){
		
		script_audio.instance.play_weapon_4_shoot();
		float dirRightLeft=Mathf.Sign(transform.lossyScale.x);
		
		for(int i=0;i<tranShoots.Length;i++){
			if(tranShoots[i]==null){continue;}
			// Each bullet is detached, gets its collider enabled and is made non-kinematic before
			// the impulse, so it flies on its own.
			tranShoots[i].parent=null;
			tranShoots[i].GetComponent<BoxCollider2D>().enabled=true;
			float rotationZ=Mathf.Deg2Rad*tranShoots[i].rotation.eulerAngles.z;
			
			script_shoot shoot=tranShoots[i].GetComponent<script_shoot>();
			tranShoots[i].rigidbody2D.isKinematic=false;
			tranShoots[i].rigidbody2D.AddForce(new Vector2(dirRightLeft*shoot.speed*Mathf.Cos(rotationZ),shoot.speed*Mathf.Sin(rotationZ)),ForceMode2D.Impulse);
			shoot.timer_Explode();
		}
		
		anim.SetFloat(app.anim_para_gun_fire,0f);
		this.Invoke("fireEnd",0.4f);
	}
	
	private void fireEnd(){
		
		for(int i=0;i<tranShoots.Length;i++){
			// Only the references are cleared; bullets already fired stay in the scene.
			tranShoots[i]=null;
		}
		this.fireReady(0);
	}
}
