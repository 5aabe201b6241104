/*
 * Tracks hit points for the player or an enemy, applies contact damage between them, and shows a
 * scaled, coloured health bar. A collision calls TakeDamage on both bodies. TakeDamage ignores
 * hits that come too soon after the last accepted one and knocks back a survivor. At zero or below
 * it spawns an explosion and destroys the object. Start must run before UpdateHealthBar, because
 * it sets healthMax.
 */
using UnityEngine;

public class script_health : MonoBehaviour {
	public int health=100;
	public bool isShowHealth;
	public bool isEnemy;
	public int damage=10;
	public float repeatDamagePeriod=2;
	public float hurtForce=10;
	
	public Transform prefab_HealthBar;
	public GameObject prefab_explode;
	public int prefab_explode_index;
	
	
	
	private int healthMax;
	private float lastHitTime;
	
	
	private Transform healthBar;
	private SpriteRenderer healthBarRenderer;
	
	void Awake(){
	}
	// Use this for initialization
	void Start () {
		// Enemies that show a bar gain ten points per grade, capped at 100; with grade 3, 100
		// becomes 130 and then 100 again.
		if(isEnemy && isShowHealth){
			health+=app.grade*10;
			health=Mathf.Min(health,100);
		}
		// healthMax is the base for the bar fraction and for the kill score.
		healthMax=health;
		if(isShowHealth && prefab_HealthBar!=null){
			healthBar=Instantiate(prefab_HealthBar) as Transform;
			healthBar.parent=transform.Find("healthbar_position");
			healthBar.localPosition=Vector3.zero;
			healthBarRenderer=healthBar.Find("HealthBar").GetComponent<SpriteRenderer>();
		}
	}
	
	
	void LateUpdate(){
		if(healthBar!=null){
			// When the parent is flipped, the bar is flipped too so the two flips cancel and the
			// bar keeps its orientation.
			if(Mathf.Sign(transform.localScale.x) == -1){
				if(healthBar.localScale.x == 1){
					healthBar.localScale=new Vector3(-1f,1f,1f);
				}
			}else if(Mathf.Sign(transform.localScale.x) == 1){
				if(healthBar.localScale.x == -1){
					healthBar.localScale=new Vector3(1f,1f,1f);
				}
			}
		}
	}
	
	public void addHealth(int healthBonus){
		health+=healthBonus;
		health=Mathf.Min(health,100);
	}
	
	public int TakeDamage(Collider2D otherCollider,int damageCount){
		// A hit that arrives before repeatDamagePeriod has passed since the last accepted hit is
		// ignored and reports 0.
		if(Time.time <lastHitTime + repeatDamagePeriod){
			return 0;
		}
		health-=damageCount;
		lastHitTime=Time.time;
		if(health>0){
			if(gameObject.CompareTag(app.tag_player)){
				// Knockback pushes away from the other collider along x; only the player also gets
				// a fixed upward part.
				Vector3 hurtVector=new Vector3(transform.position.x-otherCollider.transform.position.x,0.5f,0f);
				rigidbody2D.AddForce((Vector2)hurtVector * hurtForce);
				script_audio.instance.play_dead_0();
			}else if(gameObject.CompareTag(app.tag_enemy)){
				Vector3 hurtVector=new Vector3(transform.position.x-otherCollider.transform.position.x,0f,0f);
				rigidbody2D.AddForce((Vector2)hurtVector * hurtForce);
				//暂停敌人尾随功能
				if(isEnemy){
					// Script_enemy is switched off here, and resumeEnemy switches it back on 0.2 s
					// later.
					GetComponent<Script_enemy>().enabled=false;
					this.Invoke("resumeEnemy",0.2f);
				}
			}
			UpdateHealthBar();
		}else{
			//当角色生命值小于等于0时
			if(gameObject.CompareTag(app.tag_player)){
				gameObject.GetComponent<Script_player>().enabled=false;
			}
			if(gameObject.CompareTag(app.tag_enemy)){
				// The kill score is five times the starting health, for example 500 for 100.
				app.addScore(healthMax*5);
			}
			
			GameObject explode=Instantiate(this.prefab_explode,this.gameObject.transform.position,Quaternion.identity) as GameObject;
			if(this.gameObject.transform.parent!=null){
				// The explosion goes under the grandparent rather than this object, which is
				// destroyed right after.
				explode.transform.parent=this.gameObject.transform.parent.parent;
			}
			explode.GetComponent<script_explode>().explode(prefab_explode_index);
			
			Destroy(this.gameObject);
		}
		return health;
	}
	
	void resumeEnemy(){
		GetComponent<Script_enemy>().enabled=true;
	}
	
	void OnCollisionEnter2D(Collision2D other){
		// Only player-enemy contacts deal damage, and each side takes the other's damage value.
		if((this.gameObject.CompareTag(app.tag_player) && other.gameObject.CompareTag(app.tag_enemy))
		   || (this.gameObject.CompareTag(app.tag_enemy) && other.gameObject.CompareTag(app.tag_player))){
			script_health healthOther=other.gameObject.GetComponent<script_health>();
			healthOther.TakeDamage(this.collider2D,this.damage);
			TakeDamage(other.collider,healthOther.damage);
		}
	}
	
	public void UpdateHealthBar(){
		
		if(this.healthBar==null){return;}
		
		// The colour runs from green at full health to red at none, and the width is the health
		// fraction: 50 of 100 gives a half-width bar halfway between the colours.
		healthBarRenderer.material.color=Color.Lerp(Color.green,Color.red,1-(float)health/healthMax);
		healthBarRenderer.transform.localScale=new Vector3(1f*health/healthMax,1,1);
	}
}
