/*
 * Builds an endless level to the right without gaps and spawns enemies on it. Whenever the newest
 * piece is left of the camera's right edge, Update appends one piece right after it at the same
 * height. The piece is chosen among ready pieces, with piece 0 as fallback. A timer spawns enemies
 * on the newest piece, and the two removers ease after it. reLoad, run from Start, creates the
 * first piece.
 */
using UnityEngine;

public class script_groundcontroller_2 : MonoBehaviour {
	/// <summary>
	/// The newest piece; every placement and enemy spawn is relative to it.
	/// </summary>
	public Transform last_ground;
	public Transform[] pref_grounds;
	public Transform[] pref_enemys;
	public Transform removerLeft;
	public Transform removerBottom;
	int i;
	int rg, re;
	float x, y;
	
	//----------------
	public int enemy_max = 10;
	public float timer_enemy = 10f;
	float timer_enemy_v;
	Transform transEnemy;
	
	// camera view
	float viewWidth;
	float viewHeight;
	
	
	
	// Use this for initialization
	void Start () {
		transEnemy = new GameObject(app.name_enemys).transform;
		transEnemy.parent = transform;
		
		//--------------------------------------
		viewWidth = app.cameraView.getRight(transform.position) - app.cameraView.getLeft(transform.position);
		viewHeight = app.cameraView.getTop(transform.position) - app.cameraView.getBottom(transform.position);
		//--------------------------------------
		
		
		reLoad();
	}
	
	/// <summary>
	/// Resets the spawn timers of every prefab except index 0, then places piece 0 at the origin
	/// and moves the removers to fixed start points.
	/// </summary>
	public void reLoad(){
		// 가장 처음 맵을 제외하고 생성이 가능하게 한다
		for(i = 1; i < pref_grounds.Length; i++)
			pref_grounds[i].GetComponent<script_ground>().resetEnableSpawn();
		for(i = 1; i < pref_enemys.Length; i++)
			pref_enemys[i].GetComponent<Script_enemy>().resetEnableSpawn();
		//--------------------
		
		last_ground = Instantiate(pref_grounds[0]) as Transform;
		last_ground.parent = transform;
		last_ground.localPosition = Vector3.zero;
		removerBottom.position = new Vector3(0f, -10f, 0f);
		removerLeft.position = new Vector3(-10f, 0f, 0f);
	}
	
	void Update(){
		if(last_ground == null) return;
		
		//--------------------------
		// it's time to ground spawn?
		if(last_ground.position.x < app.cameraView.getRight(Vector3.zero)){
			// Ground timers count spawn checks, not time.
			for(i = 1; i < pref_grounds.Length; i++)pref_grounds[i].GetComponent<script_ground>().timer_spawn_v--;
			rg = Random.Range(1, pref_grounds.Length);
			// 생성이 가능한지 확인후
			if(!pref_grounds[rg].GetComponent<script_ground>().getEnableSpawn()){
				// 다시한번 확인한다
				rg = Random.Range(1, pref_grounds.Length);
				if(!pref_grounds[rg].GetComponent<script_ground>().getEnableSpawn())rg = 0;
			}
			ground_new(rg, true);
		}
		//----------------------
		timer_enemy_v -= Time.deltaTime;
		for(i = 1; i < pref_enemys.Length; i++)pref_enemys[i].GetComponent<Script_enemy>().timer_spawn_v -= Time.deltaTime;
		
		if(transEnemy.childCount < enemy_max && last_ground.GetComponent<script_ground>().enableSpawnEnemy && timer_enemy_v <= 0){
			// With timer_enemy 10 and grade 0, the next delay is 3 to 10 s.
			timer_enemy_v = Random.Range(timer_enemy*0.3f, timer_enemy) - app.grade*0.1f;
			re = Random.Range(1, pref_enemys.Length);
			if(!pref_enemys[re].GetComponent<Script_enemy>().getEnableSpawn()){
				re = Random.Range(1, pref_enemys.Length);
				if(!pref_enemys[re].GetComponent<Script_enemy>().getEnableSpawn())re = 0;
			}
			pref_enemys[re].GetComponent<Script_enemy>().resetEnableSpawn();
			
			Transform t = Instantiate(pref_enemys[re]) as Transform;
			t.parent = transEnemy;
			// The enemy appears 0.5 above the newest piece's origin.
			t.localPosition = new Vector3(last_ground.position.x, last_ground.position.y + 0.5f, 0);
		}
		//--------------------
		removerBottom.position = Vector3.Lerp(removerBottom.position, new Vector3(last_ground.position.x - viewWidth/2f, last_ground.position.y - viewHeight, transform.position.z), Time.deltaTime*3f);
		// The left remover trails viewWidth + 8 behind the newest piece, easing 3*deltaTime of the
		// way each frame.
		removerLeft.position = Vector3.Lerp(removerLeft.position, new Vector3(last_ground.position.x - viewWidth - 8f, last_ground.position.y, transform.position.z), Time.deltaTime*3f);
	}
	
	/// <summary>
	/// Places the piece after last_ground: x adds both pieces' offsetX, plus swingWidth when
	/// enabled, and y copies the last height, so last x 10 with offsets 4 and 3 and no swing gives
	/// x 17.
	/// </summary>
	void ground_new(int index, bool enableSpace){
		pref_grounds[index].GetComponent<script_ground>().resetEnableSpawn();
		x = y = 0f;
		
		Transform t = Instantiate(pref_grounds[index]) as Transform;
		t.parent = transform;
		script_ground sg = t.GetComponent<script_ground>();
		
		// 현재 맵의 스윙 거리 추가
		x += last_ground.localPosition.x + last_ground.GetComponent<script_ground>().offsetX + sg.offsetX;
		//--------------------
		// 스윙 거리 추가
		if(sg.enableSwing) x += sg.swingWidth;
		//--------------------
		y += last_ground.position.y;
		//--------------------
		t.localPosition = new Vector3(x, y, 0);
		// From here on, the checks in Update use this piece.
		last_ground = t;
	}
}
