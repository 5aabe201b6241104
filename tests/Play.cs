using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the levels that the example builds: frames with one finger, copies of the level's prefabs.
static class Play {
	public static GameObject Player { get { return GameObject.Find(app.name_player); } }

	public static void Finger(float x, float y, TouchPhase phase, float seconds = 0.02f){
		Input.touches = new Touch[] { new Touch { position = new Vector2(x, y), phase = phase } };
		// Runs seconds / deltaTime frames, rounded, with at least one. For example, 0.2 seconds at
		// 0.02 is 10 frames.
		for(int i = 0, n = System.Math.Max(1, (int)System.Math.Round(seconds / Time.deltaTime)); i < n; i++) Engine.Frame();
		// The finger is lifted afterwards, so a later frame sees no touch.
		Input.touches = new Touch[0];
	}

	public static Transform Spawn(Transform prefab, float x, float y){
		Transform t = Object.Instantiate(prefab) as Transform;
		t.position = new Vector3(x, y, 0);
		return t;
	}

	// a copy of one of level 2's enemies, standing still under the enemies object
	public static Transform Enemy(int index, float x){
		Transform e = Spawn(GameObject.Find(app.name_grounds).GetComponent<script_groundcontroller_2>().pref_enemys[index], x, 1);
		// Disabled so that it neither moves nor attacks by itself.
		e.GetComponent<Script_enemy>().enabled = false;
		e.parent = GameObject.Find(app.name_enemys).transform;
		return e;
	}
}
