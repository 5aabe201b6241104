using UnityEngine;

public class script_shoot : MonoBehaviour {
	public float speed=10;
	public int damage=10;
	public bool isEnemy;
	public float time_explode=2;
	public GameObject prefab_explode;
	public int prefab_explode_index;
	
	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag==(isEnemy? app.tag_player : app.tag_enemy)){
			other.GetComponent<script_health>().TakeDamage(this.collider2D,this.damage);
			this.explode();
		}else if(other.tag==app.tag_ground){
			this.explode();
		}
	}
	
	public void timer_Explode(){
		this.Invoke("explode",time_explode);
	}
	
	void explode(){
		this.collider2D.enabled=false;
		if(this.prefab_explode!=null){
			GameObject explode=Instantiate(this.prefab_explode,transform.position,Quaternion.identity) as GameObject;
			explode.GetComponent<script_explode>().explode(prefab_explode_index);
		}
		Destroy(this.gameObject);
	}
}
