// The host's part of a Unity scene: builds one level's objects with the real scripts, as the scene would
// hold them, and plays it frame by frame with touches (screen 800 x 480).
using System;
using UnityEngine;

public static class Level {
	// called after each second of game time
	public static Action tick;
	/// <summary>
	/// Every Build makes these prefabs afresh, and Bullet and Health read them, so Build creates
	/// them before the player, any enemy or any bullet.
	/// </summary>
	static GameObject explode, healthBar;

	/// <summary>
	/// Resets the engine and seeds Random, so one seed replays the same run. It then builds the
	/// shared prefabs, the player, the camera, the level's ground controller and two pickups. A
	/// level other than 0 or 2 gets the level-1 building and controller, and a gun other than 1 or
	/// 2 is gun 3.
	/// </summary>
	public static void Build(int level, int gun, int seed){
		Engine.Reset();
		UnityEngine.Random.seed = seed;
		app.score = 0;
		app.enablePlayer = false;

		explode = Prefab("explode");
		explode.AddComponent<Animator>();
		explode.AddComponent<script_explode>();
		healthBar = Prefab("healthbar");
		Obj("HealthBar", healthBar.transform, 0, 0).AddComponent<SpriteRenderer>();
		GameObject audio = Obj("audio", null, 0, 0);
		audio.AddComponent<AudioSource>();
		script_audio sa = audio.AddComponent<script_audio>();
		// Gives each public AudioClip field of script_audio a clip named after that field, so no
		// sound field is left empty.
		foreach(var f in typeof(script_audio).GetFields()) if(f.FieldType == typeof(AudioClip)) f.SetValue(sa, new AudioClip(f.Name));

		// the player
		GameObject p = Obj(app.name_player, null, level == 1 ? -5 : 0, level == 1 ? -5.5f : 1, app.tag_player);
		Box(p, 0.8f, 1);
		p.AddComponent<Rigidbody2D>().gravityScale = 3;
		Transform body = Obj("body", p.transform, 0, 0.1f).transform;
		Animator animBody = body.gameObject.AddComponent<Animator>();
		Obj("gun_fire", body, 0.6f, 0);
		Transform fire2 = Obj("gun_fire2", body, 0.6f, 0.3f).transform;
		Obj("HealthBar", Obj("powerBar", fire2, 0, 0.3f).transform, 0, 0).AddComponent<SpriteRenderer>();
		Obj("leg", p.transform, 0, -0.3f).AddComponent<Animator>();
		Obj("groundCheck_1", p.transform, 0.5f, -0.7f);
		Obj("groundCheck_2", p.transform, -0.5f, -0.7f);
		Obj("healthbar_position", p.transform, 0, 0.8f);
		if(gun == 1){
			script_player_gun1 g1 = body.gameObject.AddComponent<script_player_gun1>();
			g1.prefab_bullet = Bullet("bullet", 12, 10, 0, false).transform;
			g1.prefab_bullet2 = Bullet("bomb", 8, 30, 1, false).transform;
		}else if(gun == 2){
			script_player_gun2 g2 = body.gameObject.AddComponent<script_player_gun2>();
			g2.prefab_bullet = Bullet("bullet", 12, 10, 0, false).transform;
			g2.prefab_bullet2 = Bullet("bullet2", 12, 40, 0, false).transform;
		}else{
			GameObject b3 = Bullet("bullet3", 12, 10, 0, false);
			b3.GetComponent<Rigidbody2D>().isKinematic = true;
			b3.GetComponent<BoxCollider2D>().enabled = false;
			body.gameObject.AddComponent<script_player_gun3>().prefab_bullet = b3.transform;
			animBody.AddEvent(app.anim_para_gun_fire, "fireOn", 0.1f, 1);
		}
		if(level == 0) p.AddComponent<Script_player_L0>();
		else if(level == 1) p.AddComponent<Script_player_L1>();
		else p.AddComponent<Script_player_L2>();
		Health(p, 100, false);

		// the camera: under the player in levels 0 and 2, over the whole building in level 1
		GameObject cam = Obj("camera", level == 1 ? null : p.transform, 0, level == 1 ? 0 : 2);
		cam.AddComponent<Camera>().orthographicSize = level == 1 ? 7 : 5;
		cam.AddComponent<script_cameraView>();

		GameObject grounds = Obj(app.name_grounds, null, 0, 0);
		if(level == 0){
			script_groundcontroller_0 c0 = grounds.AddComponent<script_groundcontroller_0>();
			c0.pref_grounds = new Transform[] { Ground("ground_0", 2, 3), Ground("ground_1", 3, 3), Ground("ground_swing", 1.5f, 4) };
			script_ground swing = c0.pref_grounds[2].GetComponent<script_ground>();
			// With swingWidth 2, script_ground.Update slides this piece between its start x and 2
			// to the left, as (1 - cos t) / 2 runs from 0 to 1.
			swing.enableSwing = true;
			swing.swingWidth = 2;
			swing.enableSpawnEnemy = false;
			c0.pref_enemys = new Transform[] { Enemy<script_enemy_L0>(true, false, "groundCheck_1").transform, Enemy<script_enemy_L0>(true, true, "groundCheck_1").transform };
			c0.removerLeft = Obj("removerLeft", null, 0, 0).transform;
			c0.removerBottom = Obj("removerBottom", null, 0, 0).transform;
		}else if(level == 2){
			script_groundcontroller_2 c2 = grounds.AddComponent<script_groundcontroller_2>();
			Transform curb = Ground("ground_curb", 2, 2);
			// The curb's box is 0.15 high and centred 0.575 above its ground piece, so it spans
			// 0.5 to 0.65 and sits on the ground box's top at 0.5.
			Box(Obj("curb", curb, 0, 0.575f, app.tag_ground, LayerMask.NameToLayer(app.layer_ground)), 0.6f, 0.15f);
			c2.pref_grounds = new Transform[] { Ground("ground_0", 2, 3), curb };
			c2.pref_enemys = new Transform[] { Enemy<Script_enemy_L2>(true, false, "groundCheck_B", "groundCheck_F").transform, Enemy<Script_enemy_L2>(false, true, "groundCheck_B", "groundCheck_F").transform };
			c2.pref_enemys[1].GetComponent<Script_enemy_L2>().hasLeg = false;
			c2.removerLeft = Obj("removerLeft", null, 0, 0).transform;
			c2.removerBottom = Obj("removerBottom", null, 0, 0).transform;
		}else{
			Building();
			Script_groundcontroller_1 c1 = grounds.AddComponent<Script_groundcontroller_1>();
			c1.pref_enemys = new Transform[] { Enemy<Script_enemy_L1>(true, false, "groundCheck_1").transform, Enemy<Script_enemy_L1_gun3>(false, true, "groundCheck_1").transform };
			c1.tranSpawner = new Transform[3];
			// Door i stands at (doors[2i], doors[2i+1]): (-8, -5), (-5, 0) and (5, 5). Each is 1
			// above the top of the ground, middle or upper floor (-6, -1 and 4).
			float[] doors = { -8, -5, -5, 0, 5, 5 };
			for(int i = 0; i < 3; i++){
				GameObject door = Obj("door", grounds.transform, doors[i * 2], doors[i * 2 + 1]);
				door.AddComponent<Animator>().AddEvent(app.anim_para_dooropen, "door_opened", 0.5f);
				door.AddComponent<Script_door>();
				c1.tranSpawner[i] = Obj("spawner", door.transform, 0, 0).transform;
			}
		}

		// pickups floating down on their carriers
		float px = level == 1 ? -5 : 0, py = level == 1 ? -3 : 5;
		Pickup(false, px + 1.5f, py);
		Pickup(true, px - 1.5f, py);
	}

	// level 1: three floors; on each of the upper two, a stair climbs from below beside a hole, across which
	// lies the upstairtop; walls at both ends
	static void Building(){
		int ground = LayerMask.NameToLayer(app.layer_ground);
		Solid("floor", 0, -6.5f, 24, 1, app.tag_ground, ground);
		// The middle floor spans x -12 to 2 and its upstairtop x 9 to 12, leaving a hole from 2 to
		// 9. The stair below fills x 2 to 7 and y -6 to -1. The upper floor mirrors this: floor -2
		// to 12, upstairtop -12 to -9, stair x -7 to -2 and y -1 to 4.
		Solid("floor", -5, -1.5f, 14, 1, app.tag_ground, ground);
		Solid("floor", 10.5f, -1.5f, 3, 1, app.tag_upstairtop, ground);
		Solid("floor", -10.5f, 3.5f, 3, 1, app.tag_upstairtop, ground);
		Solid("floor", 5, 3.5f, 14, 1, app.tag_ground, ground);
		// Stairs are triggers, so Physics2D.Step sends OnTriggerEnter2D for them and never pushes
		// a body out of them.
		Solid("stair", 4.5f, -3.5f, 5, 5, app.tag_upstair, ground).isTrigger = true;
		Solid("stair", -4.5f, 1.5f, 5, 5, app.tag_upstair, ground).isTrigger = true;
		Solid("wall", -11.5f, 0, 1, 14, app.tag_wall, 0);
		Solid("wall", 11.5f, 0, 1, 14, app.tag_wall, 0);
	}

	static GameObject Obj(string name, Transform parent, float x, float y, string tag = "Untagged", int layer = 0){
		GameObject g = new GameObject(name) { tag = tag, layer = layer };
		// The parent is set while the new object is still at the origin, and x and y are written
		// afterwards as local values, so they are offsets from the parent.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}
	static GameObject Prefab(string name, string tag = "Untagged"){
		return Engine.Prefab(Obj(name, null, 0, 0, tag));
	}
	static BoxCollider2D Box(GameObject g, float w, float h){
		BoxCollider2D b = g.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		return b;
	}
	public static BoxCollider2D Solid(string name, float x, float y, float w, float h, string tag, int layer){
		return Box(Obj(name, null, x, y, tag, layer), w, h);
	}

	static Transform Ground(string name, float offsetX, float timer){
		GameObject g = Prefab(name, app.tag_ground);
		g.layer = LayerMask.NameToLayer(app.layer_ground);
		Box(g, offsetX * 2, 1);
		script_ground sg = g.AddComponent<script_ground>();
		sg.offsetX = offsetX;
		sg.timer_spawn = timer;
		return g.transform;
	}

	// gravity below 0: no body of its own
	static GameObject Bullet(string name, float speed, int damage, float gravity, bool enemy){
		GameObject b = Prefab(name);
		Box(b, 0.3f, 0.15f).isTrigger = true;
		// A gravity of 0 still gives the bullet a body. Step skips any pair in which neither side
		// has a non-kinematic body, so a bodiless enemy bomb only meets moving bodies.
		if(gravity >= 0) b.AddComponent<Rigidbody2D>().gravityScale = gravity;
		script_shoot s = b.AddComponent<script_shoot>();
		s.speed = speed;
		s.damage = damage;
		s.isEnemy = enemy;
		s.prefab_explode = explode;
		return b;
	}

	/// <summary>
	/// Builds an enemy prefab named after T and tagged enemy. It gets a bomb gun (bodiless bomb,
	/// speed 6, damage 20) or a plain gun, an optional leg and one or two ground checks. It returns
	/// T so the caller can adjust it.
	/// </summary>
	static T Enemy<T>(bool leg, bool bomb, params string[] checks) where T : Script_enemy {
		GameObject e = Prefab(typeof(T).Name, app.tag_enemy);
		Box(e, 0.8f, 1);
		e.AddComponent<Rigidbody2D>();
		GameObject body = Obj("body", e.transform, 0, 0.1f);
		Animator anim = body.AddComponent<Animator>();
		Obj("gun_fire", body.transform, 0.6f, 0);
		if(bomb){
			body.AddComponent<Script_enemy_gun2>().prefab_bullet = Bullet("bomb", 6, 20, -1, true).transform;
			anim.AddEvent(app.anim_para_gun_angle, "fire", 0.3f, -40);
			anim.AddEvent(app.anim_para_gun_angle, "fireEnd", 0.6f, -40);
		}else body.AddComponent<Script_enemy_gun1>().prefab_bullet = Bullet("enemy_bullet", 8, 10, 0, true).transform;
		if(leg) Obj("leg", e.transform, 0, -0.3f).AddComponent<Animator>();
		Obj(checks[0], e.transform, 0.6f, -0.8f);
		if(checks.Length > 1) Obj(checks[1], e.transform, 1, -0.45f);
		Obj("healthbar_position", e.transform, 0, 0.8f);
		T t = e.AddComponent<T>();
		Health(e, 30, true);
		return t;
	}

	static void Health(GameObject g, int health, bool enemy){
		script_health h = g.AddComponent<script_health>();
		h.health = health;
		h.isEnemy = enemy;
		h.isShowHealth = true;
		h.prefab_HealthBar = healthBar.transform;
		h.prefab_explode = explode;
		h.prefab_explode_index = enemy ? 1 : 0;
	}

	static void Pickup(bool star, float x, float y){
		GameObject carrier = Obj("carrier", null, x, y);
		carrier.AddComponent<Animator>();
		carrier.AddComponent<Rigidbody2D>().gravityScale = 0.1f;
		GameObject p = Obj(star ? "star" : "health", carrier.transform, 0, 0);
		Box(p, 0.6f, 0.6f).isTrigger = true;
		if(star) p.AddComponent<Script_pickup_star>();
		else{
			// Only the health pickup gets this second, solid box, because Step never pushes
			// trigger boxes out. The box moves with the carrier's body, which is found through the
			// parent.
			Box(p, 0.5f, 0.5f);
			p.AddComponent<script_pickup_health>().healthBonus = 30;
		}
	}

	public static void Wait(float seconds){
		for(int i = 0, n = Frames(seconds); i < n; i++) Frame();
	}

	// a finger down at x0,y0, sliding to x1,y1 over 0.2 s, held there until seconds from its start, then lifted
	public static void Touch(float x0, float y0, float x1, float y1, float seconds){
		Vector2 last = new Vector2(x0, y0);
		// At least one frame passes between Began and Ended, so the loop sends n + 1 touches: the
		// first is Began and the last is Ended.
		int n = Math.Max(1, Frames(seconds));
		for(int i = 0; i <= n; i++){
			// k rises to 1 over the first 0.2 s and then holds. With a 0.02 s step, i = 5 gives k
			// = 0.5, halfway along the slide.
			float k = Math.Min(1, i * Time.deltaTime / 0.2f);
			Vector2 pos = i == n ? new Vector2(x1, y1) : new Vector2(x0 + (x1 - x0) * k, y0 + (y1 - y0) * k);
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == n ? TouchPhase.Ended : pos != last ? TouchPhase.Moved : TouchPhase.Stationary;
			last = pos;
			Frame(new UnityEngine.Touch { position = pos, phase = phase });
		}
	}

	static int Frames(float seconds){
		return (int)Math.Round(seconds / Time.deltaTime);
	}
	static void Frame(params UnityEngine.Touch[] touches){
		Input.touches = touches;
		Engine.Frame();
		// tick fires on every frame whose rounded count Time.time / Time.deltaTime is a multiple
		// of 50, read after Engine.Frame.
		if(Math.Round(Time.time / Time.deltaTime) % 50 == 0 && tick != null) tick();
	}
}
