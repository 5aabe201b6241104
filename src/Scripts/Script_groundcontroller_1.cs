/*
 * Spawns enemies through doors. Update counts the delay down, stores a random spawner in rDoor,
 * plays the open sound and triggers that door's animation. The door then calls newEnemy, which
 * picks a prefab, places it at the same rDoor and closes the door. Enemies are children of
 * transEnemy, whose child count caps the total.
 */
using UnityEngine;

public class Script_groundcontroller_1 : MonoBehaviour {
	public Transform[] pref_enemys;
	//----------------
	public int enemy_max = 10;
	public float timer_enemy = 10f;
	float timer_enemy_v;
	Transform transEnemy;
	public Transform[] tranSpawner;
	int i;
	int re, rDoor;
	
	// Use this for initialization
	void Start () {
		transEnemy = new GameObject(app.name_enemys).transform;
		transEnemy.parent = transform;
		
		reLoad();
	}
	
	public void reLoad(){
		for(i = 1; i < pref_enemys.Length; i++)pref_enemys[i].GetComponent<Script_enemy>().resetEnableSpawn();
	}
	
	void Update(){
		//----------------------
		timer_enemy_v -= Time.deltaTime;
		for(i = 1; i < pref_enemys.Length; i++)pref_enemys[i].GetComponent<Script_enemy>().timer_spawn_v -= Time.deltaTime;
		
		if(transEnemy.childCount < enemy_max && timer_enemy_v <= 0){
			// The next delay is random in 30-100% of timer_enemy, minus a tenth of grade, so 10
			// with grade 5 gives 2.5 to 9.5 s.
			timer_enemy_v = Random.Range(timer_enemy*0.3f, timer_enemy) - app.grade*0.1f;
			rDoor = Random.Range(0, tranSpawner.Length);
			
			// play open door
			script_audio.instance.play_dooropen_0();
			// door animation
			tranSpawner[rDoor].parent.GetComponent<Animator>().SetTrigger(app.anim_para_dooropen);
		}
	}
	
	public void newEnemy(){
		// Two random tries among indices from 1 up, then fall back to index 0.
		re = Random.Range(1, pref_enemys.Length);
		if(!pref_enemys[re].GetComponent<Script_enemy>().getEnableSpawn()){
			re = Random.Range(1, pref_enemys.Length);
			if(!pref_enemys[re].GetComponent<Script_enemy>().getEnableSpawn())re = 0;
		}
		pref_enemys[re].GetComponent<Script_enemy>().resetEnableSpawn();
		
		Transform t = Instantiate(pref_enemys[re]) as Transform;
		t.parent = transEnemy;
		t.localPosition = tranSpawner[rDoor].position;
		
		// play close door
		script_audio.instance.play_doorclose_0();
		// door animation
		tranSpawner[rDoor].parent.GetComponent<Animator>().SetTrigger(app.anim_para_doorclose);
	}
}
