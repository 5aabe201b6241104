using UnityEngine;

public class Script_door : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// 애니메이션에서 사용한다
	public void door_opened(){
		// The parent must carry Script_groundcontroller_1; the spawn uses the door it opened last.
		transform.parent.GetComponent<Script_groundcontroller_1>().newEnemy();
	}
}
