using UnityEngine;

public class script_explode : MonoBehaviour {
	public float time_explode=0.5f;
	
	public void explode(int index){
		GetComponent<Animator>().SetFloat(app.anim_para_explode,index);
		this.Invoke("remove",time_explode);
	}
	
	void remove(){
		Destroy(this.gameObject);
	}
}
