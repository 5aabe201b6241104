using UnityEngine;
using Xunit;

public class PlayerTests {
	static Rigidbody2D body { get { return Play.Player.GetComponent<Rigidbody2D>(); } }

	[Fact]
	public void Level0PlayerRunsTurnsAndJumpsOnceFromGround(){
		Level.Build(0, 1, 0);
		Level.Wait(1.6f);
		Play.Player.transform.position = new Vector3(1, 1, 0);
		// A leftward drag in the left half turns the player to face left and runs it left.
		Level.Touch(200, 200, 100, 200, 0.3f);
		Assert.Equal(-1, Play.Player.transform.localScale.x);
		Assert.True(Play.Player.transform.position.x < 0.5f);
		Assert.Equal(1, Play.Player.transform.Find("leg").GetComponent<Animator>().GetFloat(app.anim_para_speed));
		Level.Wait(0.5f);
		Level.Touch(200, 200, 200, 300, 0.3f);
		Assert.True(body.velocity.y > 5);
		// A second jump in the air adds no height, so the peak stays below 3.6.
		Level.Touch(200, 200, 200, 300, 0.3f);
		float top = 0;
		for(int i = 0; i < 50; i++){
			Level.Wait(0.02f);
			top = Mathf.Max(top, Play.Player.transform.position.y);
		}
		Assert.InRange(top, 2.5f, 3.6f);
	}

	[Fact]
	public void Level1PlayerClimbsAnUpstairAndJumpsFromUpstairtopOnlyAfterCoolTime(){
		Level.Build(1, 1, 0);
		Play.Player.transform.position = new Vector3(4.5f, -5.5f, 0);
		// At the foot of the stair, an upward drag climbs it. From the start point after a
		// rebuild, the same drag does not.
		Level.Touch(200, 200, 200, 300, 0.5f);
		Assert.True(Play.Player.transform.position.y > -4);
		Level.Build(1, 1, 0);
		Level.Touch(200, 200, 200, 300, 0.5f);
		Assert.Equal(-5.5f, Play.Player.transform.position.y, 1);
		Play.Player.transform.position = new Vector3(10.5f, -0.5f, 0);
		// The cool time must pass before a jump from the top of the stair.
		Level.Wait(1);
		Level.Touch(200, 200, 200, 300, 0.3f);
		Assert.True(body.velocity.y > 5);
	}

	[Fact]
	public void Level2PlayerHoldsGunAngleAndIsHurtPinnedAtTheLeftEdge(){
		Level.Build(2, 1, 0);
		Animator anim = Play.Player.transform.Find("body").GetComponent<Animator>();
		Play.Finger(200, 200, TouchPhase.Began);
		// A downward drag leaves the angle at 0, and an up-right drag gives 40.
		Play.Finger(190, 100, TouchPhase.Moved, 0.2f);
		Assert.Equal(0, anim.GetFloat(app.anim_para_gun_angle));
		Play.Finger(220, 400, TouchPhase.Moved, 0.2f);
		Assert.Equal(40, anim.GetFloat(app.anim_para_gun_angle));
		// the view moved so that the player stands at its left edge, with ground ahead
		Level.Wait(2);
		Transform cam = Play.Player.transform.Find("camera");
		// Half the view width from the player puts the player at the left view edge.
		cam.localPosition = new Vector3((app.cameraView.getRight(Vector3.zero) - app.cameraView.getLeft(Vector3.zero)) / 2, 0, 0);
		Transform block = new GameObject("block") { layer = LayerMask.NameToLayer(app.layer_ground) }.transform;
		block.gameObject.AddComponent<BoxCollider2D>();
		block.position = Play.Player.transform.position + new Vector3(0.9f, 0, 0);
		Level.Wait(0.04f);
		// Pinned between the view edge and ground just ahead, the player loses 10.
		Assert.Equal(90, Play.Player.GetComponent<script_health>().health);
	}

	[Fact]
	public void Gun1ShootsOnTapAndThrowsAChargedShotThatExplodes(){
		Level.Build(0, 1, 0);
		Level.Touch(600, 200, 600, 200, 0.1f);
		script_shoot bullet = Assert.Single(Object.FindObjectsOfType<script_shoot>(), s => !s.isEnemy);
		Assert.Equal(new Vector2(bullet.speed, 0), bullet.GetComponent<Rigidbody2D>().velocity);
		Transform bar = Play.Player.transform.Find("body/gun_fire2/powerBar");
		Play.Finger(600, 200, TouchPhase.Began);
		Play.Finger(600, 200, TouchPhase.Stationary, 2);
		Assert.True(bar.gameObject.activeSelf);
		// Two seconds of holding fills the power bar halfway.
		Assert.Equal(0.5f, bar.Find("HealthBar").localScale.x, 1);
		// thrown high, so that only its timer ends it
		Play.Player.transform.position = new Vector3(0, 30, 0);
		Play.Finger(600, 200, TouchPhase.Ended);
		Assert.False(bar.gameObject.activeSelf);
		script_shoot charged = Assert.Single(Object.FindObjectsOfType<script_shoot>(), s => s.name == "bomb(Clone)");
		// The throw speed scales with power: half power gives half speed.
		Assert.Equal(charged.speed * 0.5f, charged.GetComponent<Rigidbody2D>().velocity.x, 1);
		// No explosion may come before time_explode, and one must come right after it.
		Level.Wait(charged.time_explode - 0.1f);
		Assert.Empty(Object.FindObjectsOfType<script_explode>());
		Level.Wait(0.12f);
		Assert.True(charged == null);
		Assert.Single(Object.FindObjectsOfType<script_explode>());
	}

	[Fact]
	public void Gun2ChargedShotIsLargerWithDamageScaledByPower(){
		Level.Build(0, 2, 0);
		Play.Finger(600, 200, TouchPhase.Began);
		Play.Finger(600, 200, TouchPhase.Stationary, 3);
		Play.Finger(600, 200, TouchPhase.Ended);
		script_shoot charged = Assert.Single(Object.FindObjectsOfType<script_shoot>(), s => !s.isEnemy);
		// Three seconds of holding gives gun 2 damage 30, scale 1.3 and full speed.
		Assert.Equal(30, charged.damage);
		Assert.Equal(1.3f, charged.transform.localScale.x, 2);
		Assert.Equal(charged.speed, charged.GetComponent<Rigidbody2D>().velocity.x, 2);
	}

	[Fact]
	public void Gun3FansOutBulletsWithTheHoldAndLaunchesThemOnFireOn(){
		Level.Build(0, 3, 0);
		Level.Wait(0.1f);
		Transform gunFire = Play.Player.transform.Find("body/gun_fire");
		Assert.Equal(1, gunFire.childCount);
		Play.Finger(600, 200, TouchPhase.Began);
		Play.Finger(600, 200, TouchPhase.Stationary, 3.1f);
		// Holding 3.1 seconds fans the one loaded bullet out to four.
		Assert.Equal(4, gunFire.childCount);
		Play.Finger(600, 200, TouchPhase.Ended);
		script_player_gun3 gun = gunFire.parent.GetComponent<script_player_gun3>();
		// No attack is allowed until it reloads.
		Assert.False(gun.attck());
		Level.Wait(0.12f);
		Assert.Equal(0, gunFire.childCount);
		float[] vy = System.Array.ConvertAll(System.Array.FindAll(Object.FindObjectsOfType<script_shoot>(), s => !s.isEnemy), s => s.GetComponent<Rigidbody2D>().velocity.y);
		System.Array.Sort(vy);
		// Speed 12 at -5, 0, 5 and 10 degrees gives a vertical speed of 12·sin(angle). For
		// example, 12·sin 5° ≈ 1.05.
		Assert.Equal(new[] { -12 * Mathf.Sin(5 * Mathf.Deg2Rad), 0, 12 * Mathf.Sin(5 * Mathf.Deg2Rad), 12 * Mathf.Sin(10 * Mathf.Deg2Rad) }, vy, new Near());
		Level.Wait(0.4f);
		// Within 0.4 seconds, one bullet is loaded again.
		Assert.Equal(1, gunFire.childCount);
		Assert.True(gun.attck());
	}

	class Near : System.Collections.Generic.IEqualityComparer<float> {
		public bool Equals(float a, float b){ return Mathf.Abs(a - b) < 0.01f; }
		/// <summary>
		/// A constant hash makes every pair reach Equals, which allows 0.01 of difference.
		/// </summary>
		public int GetHashCode(float f){ return 0; }
	}
}
