using UnityEngine;

public class Script_enemy : MonoBehaviour {
	public float timer_spawn_v;
	public float timer_spawn = 10f;
	
	public bool getEnableSpawn(){
		return timer_spawn_v <= 0f;
	}
	public void resetEnableSpawn(){
		// With timer_spawn 10 and grade 2, spawning is enabled again after 7 to 9 seconds.
		timer_spawn_v = timer_spawn + Random.Range(-1f, 1f) - app.grade;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
