using UnityEngine;
using Xunit;

public class HealthTests {
	[Fact]
	public void DamageOncePerPeriodPushesBackPausesEnemiesAndShrinksTheBar(){
		Level.Build(2, 1, 0);
		Level.Wait(2.1f);
		Transform e = Play.Enemy(0, 3);
		script_health h = Play.Player.GetComponent<script_health>();
		Assert.Equal(90, h.TakeDamage(e.GetComponent<Collider2D>(), 10));
		// A second hit inside the damage period does nothing and returns 0.
		Assert.Equal(0, h.TakeDamage(e.GetComponent<Collider2D>(), 10));
		Level.Wait(0.02f);
		// The enemy stands to the right, so the push is leftward.
		Assert.True(Play.Player.GetComponent<Rigidbody2D>().velocity.x < 0);
		SpriteRenderer bar = Play.Player.transform.Find("healthbar_position/healthbar(Clone)/HealthBar").GetComponent<SpriteRenderer>();
		// The bar scale is health over 100, and the colour goes from green toward red as it drops:
		// 90 gives red 0.1 and green 0.9.
		Assert.Equal(0.9f, bar.transform.localScale.x, 3);
		Assert.Equal(0.1f, bar.material.color.r, 3);
		Assert.Equal(0.9f, bar.material.color.g, 3);
		Play.Player.GetComponent<Script_player>().Flip();
		Level.Wait(0.02f);
		// Turning the player must not mirror the bar.
		Assert.True(bar.transform.lossyScale.x > 0);
		e.GetComponent<script_health>().TakeDamage(Play.Player.GetComponent<Collider2D>(), 10);
		// A hit enemy stops for about 0.2 seconds.
		Assert.False(e.GetComponent<Script_enemy>().enabled);
		Level.Wait(0.22f);
		Assert.True(e.GetComponent<Script_enemy>().enabled);
	}

	[Fact]
	public void DeathExplodesRemovesScoresEnemiesAndDisablesThePlayerFirst(){
		Level.Build(2, 1, 0);
		Level.Wait(2.1f);
		Transform e = Play.Enemy(0, 3);
		Level.Wait(0.02f);
		e.GetComponent<script_health>().TakeDamage(Play.Player.GetComponent<Collider2D>(), 30);
		// 30 damage kills a grade 0 enemy and scores 150.
		Assert.Equal(150, app.score);
		script_explode explode = Assert.Single(Object.FindObjectsOfType<script_explode>());
		Assert.Equal(GameObject.Find(app.name_grounds).transform, explode.transform.parent);
		Assert.Equal(1, explode.GetComponent<Animator>().GetFloat(app.anim_para_explode));
		Level.Wait(0.02f);
		Assert.True(e == null);
		Level.Wait(0.5f);
		Assert.True(explode == null);
		GameObject player = Play.Player;
		player.GetComponent<script_health>().TakeDamage(e.GetComponent<Collider2D>(), 100);
		// The dying player is disabled at once and removed on the next frame.
		Assert.False(player.GetComponent<Script_player>().enabled);
		Level.Wait(0.02f);
		Assert.Null(Play.Player);
	}

	[Fact]
	public void BulletsHurtTheirTargetAndEndOnGroundAndTouchingHurtsBoth(){
		Level.Build(2, 1, 0);
		Level.Wait(2.1f);
		Transform e = Play.Enemy(0, 3);
		Level.Touch(600, 200, 600, 200, 0.1f);
		Level.Wait(0.3f);
		// One tap's bullet takes 10 of a grade 0 enemy's 30.
		Assert.Equal(20, e.GetComponent<script_health>().health);
		Assert.Empty(Object.FindObjectsOfType<script_shoot>());
		// A player bullet that meets the ground ends there.
		Play.Spawn(Play.Player.transform.Find("body").GetComponent<script_player_gun1>().prefab_bullet, 5, 0.4f);
		Level.Wait(0.04f);
		Assert.Empty(Object.FindObjectsOfType<script_shoot>());
		Level.Wait(2);
		e.position = Play.Player.transform.position + new Vector3(0.7f, 0, 0);
		Level.Wait(0.02f);
		// Touching hurts both sides by 10.
		Assert.Equal(90, Play.Player.GetComponent<script_health>().health);
		Assert.Equal(10, e.GetComponent<script_health>().health);
		app.grade = 3;
		Transform strong = Play.Enemy(0, 6);
		Level.Wait(0.02f);
		app.grade = 8;
		Transform strongest = Play.Enemy(0, 8);
		Level.Wait(0.02f);
		app.grade = 0;
		// Enemy health grows with the grade when made: 30 at 0, 60 at 3, 100 at 8.
		Assert.Equal(60, strong.GetComponent<script_health>().health);
		Assert.Equal(100, strongest.GetComponent<script_health>().health);
	}

	[Fact]
	public void HealthPickupLandsHealsThePlayerUpTo100OrGoesAfter10Seconds(){
		Level.Build(0, 1, 0);
		script_pickup_health pickup = Object.FindObjectsOfType<script_pickup_health>()[0];
		Animator carrier = pickup.transform.parent.GetComponent<Animator>();
		Level.Wait(4);
		Assert.True(carrier.GetBool(app.anim_para_land));
		// The carrier is destroyed once it lands, leaving the pickup under the grounds object.
		Assert.True(carrier == null);
		Assert.Equal(GameObject.Find(app.name_grounds).transform, pickup.transform.parent);
		Assert.NotNull(pickup.GetComponent<Rigidbody2D>());
		Assert.Equal(0.75f, pickup.transform.position.y, 1);
		// Four seconds plus 6.1 passes the 10-second limit.
		Level.Wait(6.1f);
		Assert.True(pickup == null);

		Level.Build(0, 1, 0);
		pickup = Object.FindObjectsOfType<script_pickup_health>()[0];
		Level.Wait(4);
		script_health h = Play.Player.GetComponent<script_health>();
		h.TakeDamage(pickup.GetComponent<Collider2D>(), 10);
		Play.Player.transform.position = pickup.transform.position + new Vector3(0, 0.2f, 0);
		Level.Wait(0.02f);
		// Touching heals back up to 100 and fills the bar.
		Assert.Equal(100, h.health);
		Assert.Equal(1, Play.Player.transform.Find("healthbar_position/healthbar(Clone)/HealthBar").localScale.x);
		Level.Wait(0.02f);
		Assert.True(pickup == null);
	}

	[Fact]
	public void StarLandsAndScoresWhenThePlayerTouchesIt(){
		Level.Build(0, 1, 0);
		Script_pickup_star star = Object.FindObjectsOfType<Script_pickup_star>()[0];
		Level.Wait(4);
		Assert.Equal(GameObject.Find(app.name_grounds).transform, star.transform.parent);
		Play.Player.transform.position = star.transform.position;
		Level.Wait(0.04f);
		Assert.Equal(star.starScore, app.score);
		Assert.True(star == null);
	}
}
