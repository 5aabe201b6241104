using UnityEngine;

public class script_ground : MonoBehaviour {
	public float offsetX = 2f;
	public bool enableSpawnEnemy = true;
	public bool enableSwing;
	public float swingWidth;
	// 생성될 때마다 하나씩 줄어든다
	public float timer_spawn_v;
	public float timer_spawn = 3f;
	float swingX;
	float swingTime;
	
	public bool getEnableSpawn(){
		return timer_spawn_v <= 0f;
	}
	public void resetEnableSpawn(){
		timer_spawn_v = timer_spawn + Random.Range(-1f, 1f) - app.grade;
	}
	
	// Use this for initialization
	void Start () {
		swingX = transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		if(!enableSwing) return;
		// 앞 땅과의 사이에 남긴 공간에서 흔든다
		swingTime += Time.deltaTime;
		transform.localPosition = new Vector3(swingX - swingWidth*(1f - Mathf.Cos(swingTime))*0.5f, transform.localPosition.y, 0);
	}
}
