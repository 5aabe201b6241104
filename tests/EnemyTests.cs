using UnityEngine;
using Xunit;

public class EnemyTests {
	static Transform[] Enemies(int level){
		GameObject g = GameObject.Find(app.name_grounds);
		// Any level other than 0 or 1 reads the level 2 controller.
		return level == 0 ? g.GetComponent<script_groundcontroller_0>().pref_enemys : level == 1 ? g.GetComponent<Script_groundcontroller_1>().pref_enemys : g.GetComponent<script_groundcontroller_2>().pref_enemys;
	}

	// level 2 with no enemies of its own, played for a while, then one of its enemies standing still, facing left
	static Transform FacingLeft(int index, float x, float after){
		Level.Build(2, 1, 0);
		// With enemy_max at 0, the only enemy is the one made here.
		GameObject.Find(app.name_grounds).GetComponent<script_groundcontroller_2>().enemy_max = 0;
		Level.Wait(after);
		Transform e = Play.Enemy(index, x);
		e.GetComponent<Script_enemy_L2>().flip(false);
		return e;
	}

	[Fact]
	public void Level0EnemyWalksTurnsAtGapsAndViewEdgesAndShootsFacingThePlayer(){
		Level.Build(0, 1, 0);
		Level.Wait(0.6f);
		script_enemy_L0 e = Assert.Single(Object.FindObjectsOfType<script_enemy_L0>());
		// speedRun is the horizontal speed in either direction.
		Assert.Equal(e.speedRun, Mathf.Abs(e.rigidbody2D.velocity.x));
		if(e.transform.localScale.x > 0) e.Flip();
		Level.Wait(0.6f);
		// Facing left here, it must turn to scale 1 within one frame.
		e.transform.position = new Vector3(-2.1f, 1, 0);
		Level.Wait(0.02f);
		Assert.Equal(1, e.transform.localScale.x);
		Level.Wait(0.6f);
		// Half a unit inside the right view edge, facing right, it must turn to -1.
		e.transform.position = new Vector3(app.cameraView.getRight(Vector3.zero) - 0.5f, 2.24f, 0);
		Level.Wait(0.02f);
		Assert.Equal(-1, e.transform.localScale.x);
		// Waits up to 160 frames (3.2 seconds) for its first shot, which must travel left, the way
		// it now faces.
		for(int i = 0; i < 160 && Object.FindObjectsOfType<script_shoot>().Length == 0; i++) Level.Wait(0.02f);
		Assert.True(Assert.Single(Object.FindObjectsOfType<script_shoot>()).rigidbody2D.velocity.x < 0);
	}

	[Fact]
	public void Level1EnemyClimbsJumpsOnTurnsFiresOnlyCloseOnThePlayersFloorAndTurnsLandingOnAStairHeadingDown(){
		Level.Build(1, 1, 0);
		// The controller is disabled so that nothing else is added while the enemy is moved about.
		GameObject.Find(app.name_grounds).GetComponent<Script_groundcontroller_1>().enabled = false;
		Play.Player.transform.position = new Vector3(0, -0.5f, 0);
		Script_enemy_L1 e = Play.Spawn(Enemies(1)[0], 3, -5.5f).GetComponent<Script_enemy_L1>();
		Level.Wait(0.02f);
		if(e.transform.localScale.x < 0) e.flip(false);
		Level.Wait(0.04f);
		// Climbing the stair, it moves up and right at speedRun on each axis.
		Assert.Equal(new Vector2(e.speedRun, e.speedRun), e.rigidbody2D.velocity);
		// Waits up to 250 frames (5 seconds) for it to reach the upper floor and stop rising.
		for(int i = 0; i < 250 && (e.transform.position.y < -0.6f || e.rigidbody2D.velocity.y != 0); i++) Level.Wait(0.02f);
		Assert.Equal(-0.5f, e.transform.position.y, 1);
		// at the hole's edge with the player behind it on its floor, it turns; a wall turns it too
		Play.Player.transform.position = new Vector3(11, -0.5f, 0);
		e.transform.position = new Vector3(9.1f, -0.5f, 0);
		if(e.transform.localScale.x > 0) e.flip(false);
		Level.Wait(0.6f);
		Assert.Equal(1, e.transform.localScale.x);
		// With isClosedFire set and the player far away on another floor, no shot may appear in
		// three seconds.
		e.isClosedFire = true;
		e.transform.position = new Vector3(10.8f, -0.5f, 0);
		Play.Player.transform.position = new Vector3(-10, -5.5f, 0);
		Level.Wait(0.1f);
		Assert.Equal(-1, e.transform.localScale.x);
		foreach(script_shoot s in Object.FindObjectsOfType<script_shoot>()) Object.Destroy(s.gameObject);
		Level.Wait(3);
		Assert.Empty(Object.FindObjectsOfType<script_shoot>());
		// heading down, it lands on a stair from the air and turns
		float face = e.transform.localScale.x;
		e.transform.position = new Vector3(0, 2.4f, 0);
		Level.Wait(0.5f);
		Vector3 check = e.transform.Find("groundCheck_1").position;
		// A 0.2 by 0.2 upstair solid on the ground layer, placed right under its back check.
		Level.Solid("stair", check.x, check.y, 0.2f, 0.2f, app.tag_upstair, LayerMask.NameToLayer(app.layer_ground));
		Level.Wait(0.02f);
		Assert.Equal(-face, e.transform.localScale.x);
	}

	[Fact]
	public void Level2EnemyJumpsOntoGroundAheadAfterCoolTimeRunsWithoutLegsAndTurnsLandingOnAStairHeadingDown(){
		Level.Build(2, 1, 0);
		Script_enemy_L2 legless = Play.Spawn(Enemies(2)[1], -1, 1).GetComponent<Script_enemy_L2>();
		Level.Wait(0.1f);
		Assert.Null(legless.transform.Find("leg"));
		Assert.Equal(legless.speedRun, Mathf.Abs(legless.rigidbody2D.velocity.x));
		Script_enemy_L2 e = Play.Spawn(Enemies(2)[0], 1, 1).GetComponent<Script_enemy_L2>();
		Level.Wait(0.02f);
		Vector3 check = e.transform.Find("groundCheck_F").position;
		Transform block = Level.Solid("block", check.x, check.y, 0.2f, 0.2f, app.tag_ground, LayerMask.NameToLayer(app.layer_ground)).transform;
		Level.Wait(0.02f);
		// Ground at the front check starts a jump at speedRun upward.
		Assert.Equal(e.speedRun, e.rigidbody2D.velocity.y);
		Level.Wait(0.3f);
		e.transform.position = new Vector3(e.transform.position.x, 1, 0);
		// Ground met again within the cool time must not start another jump.
		block.position = e.transform.Find("groundCheck_F").position;
		Level.Wait(0.02f);
		Assert.True(e.rigidbody2D.velocity.y < e.speedRun);
		// heading down, it lands on a stair from the air and turns
		Level.Wait(0.5f);
		float face = e.transform.localScale.x;
		e.transform.position = new Vector3(e.transform.position.x, 4, 0);
		// The player is put below so that the enemy heads down.
		Play.Player.transform.position = new Vector3(e.transform.position.x, -3, 0);
		Level.Wait(0.02f);
		block.gameObject.tag = app.tag_upstair;
		block.position = e.transform.Find("groundCheck_B").position;
		Level.Wait(0.02f);
		Assert.Equal(-face, e.transform.localScale.x);
	}

	[Fact]
	public void EnemyGun1AimsShootsTheBulletThatHurtsThePlayerAndLevelsAfterASecond(){
		Transform e = FacingLeft(0, 3, 2);
		Play.Player.transform.position = new Vector3(0, 2, 0);
		Level.Wait(0.02f);
		Script_enemy_gun1 gun = e.Find("body").GetComponent<Script_enemy_gun1>();
		Animator anim = gun.GetComponent<Animator>();
		Assert.True(gun.attck());
		Level.Wait(0.02f);
		// The gun angle comes from app.getWeapon_RZ of the offset from the player to the gun.
		Assert.Equal(app.getWeapon_RZ(gun.transform.position.x - Play.Player.transform.position.x, gun.transform.position.y - Play.Player.transform.position.y), anim.GetFloat(app.anim_para_gun_angle), 2);
		Level.Wait(0.02f);
		script_shoot bullet = Assert.Single(Object.FindObjectsOfType<script_shoot>());
		Assert.Equal(-bullet.speed, bullet.rigidbody2D.velocity.x);
		Level.Wait(0.5f);
		Assert.True(bullet == null);
		// The player loses exactly the bullet's damage from 100.
		Assert.Equal(100 - bullet.damage, Play.Player.GetComponent<script_health>().health);
		// About a second after the attack (0.02 + 0.02 + 0.5 + 0.54), the gun returns to level.
		Level.Wait(0.54f);
		Assert.Equal(0, anim.GetFloat(app.anim_para_gun_angle));
	}

	[Fact]
	public void EnemyGun2ThrowsItsOneBombOnTheAnimationEvents(){
		Transform e = FacingLeft(1, 6, 0.02f);
		Level.Wait(0.04f);
		Script_enemy_gun2 gun = e.Find("body").GetComponent<Script_enemy_gun2>();
		// Its one bomb waits as a child of gun_fire until the animation lets it go.
		Transform bomb = Assert.Single(Object.FindObjectsOfType<script_shoot>()).transform;
		Assert.Equal(e.Find("body/gun_fire"), bomb.parent);
		Assert.True(gun.attck());
		Assert.Equal(-40, gun.GetComponent<Animator>().GetFloat(app.anim_para_gun_angle));
		Level.Wait(0.32f);
		Assert.Null(bomb.parent);
		// The bomb leaves at speed × 6 × 0.05 to the left. A speed of 10 gives -3.
		Assert.Equal(-bomb.GetComponent<script_shoot>().speed * 6 * 0.05f, bomb.rigidbody2D.velocity.x, 1);
		Level.Wait(0.3f);
		Assert.Equal(0, gun.GetComponent<Animator>().GetFloat(app.anim_para_gun_angle));
		// With its one bomb gone, the gun refuses further attacks.
		Assert.False(gun.attck());
		Assert.Equal(0, e.Find("body/gun_fire").childCount);
	}

	[Fact]
	public void SpawnTimerIsSetFromTimerSpawnChanceAndGradeAndRunsOut(){
		Level.Build(0, 1, 0);
		Script_enemy prefab = Enemies(0)[1].GetComponent<Script_enemy>();
		Level.Wait(0.02f);
		// Set within 1 of timer_spawn, with 0.02 more allowed below because one frame has already
		// run.
		Assert.InRange(prefab.timer_spawn_v, prefab.timer_spawn - 1.02f, prefab.timer_spawn + 1);
		Assert.False(prefab.getEnableSpawn());
		// Grade 3 lowers the timer by 2 to 4. app.grade is shared, so it is put back to 0 at once.
		app.grade = 3;
		prefab.resetEnableSpawn();
		app.grade = 0;
		Assert.InRange(prefab.timer_spawn_v, prefab.timer_spawn - 4, prefab.timer_spawn - 2);
		// Set just under one frame, so it runs out within the next wait.
		prefab.timer_spawn_v = 0.05f;
		Level.Wait(0.06f);
		Assert.True(prefab.getEnableSpawn());
	}
}
