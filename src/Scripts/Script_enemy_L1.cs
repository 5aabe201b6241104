/*
 * Runs a walking enemy that follows the player's height, climbs stair pieces and shoots when it
 * faces the player. Update sets goY from the height gap and linecasts to the groundCheck_1 child
 * against the Ground layer. From that it jumps, turns or climbs, then sets run speed and the leg
 * animation and counts down the shot cooldown. flip, jump and OnCollisionEnter2D share isJumping
 * and lastTime_Flip.
 */
using UnityEngine;

public class Script_enemy_L1 : Script_enemy {
	public float speedRun = 2f;
	public Vector2 speedJump = new Vector2(4f, 7f);
	public float coolTimeShoot = 3f;
	/// <summary>
	/// When true, shooting also needs goY 0 and less than 10 units of horizontal distance to the
	/// player.
	/// </summary>
	public bool isClosedFire = false;
	Transform groundCheck1;
	RaycastHit2D hit;
	float faceDirection = 1f;
	script_weapon sWeapon;
	float _coolTimeShoot;
	Animator animLeg;
	Transform player;
	
	// up stair
	int goY;
	/// <summary>
	/// Tag of the ground under the feet last frame; it is set to empty on a frame with nothing
	/// below, so on later airborne frames the jump branches below stay off.
	/// </summary>
	string hitLast;
	
	// 다리 점프와 소리
	bool isJumping;
	float lastTime_Flip = 0;
	
	// Use this for initialization
	void Awake () {
		groundCheck1 = transform.Find("groundCheck_1");
		animLeg = transform.Find("leg").GetComponent<Animator>();
		sWeapon = transform.Find("body").GetComponent<script_weapon>();
		
		// find player
		GameObject g = GameObject.Find(app.name_player);
		if(g != null)player = g.transform;
	}
	
	// Use this for initialization
	void Start () {
		// 무기의 방향을 맞춰 준다
		if(Random.Range(0, 2) > 0) flip(false);
		// 무기의 샷을 잠시 쉬게한다,
		_coolTimeShoot = Random.Range(0f, coolTimeShoot);
	}
	
	// Update is called once per frame
	void Update () {
		if(player == null) return;
		
		//------------------------------
		// up stair
		// check up stair
		if(transform.position.y < player.position.y - 1f) goY = 1;
		else if(transform.position.y > player.position.y + 1f) goY = -1;
		else goY = 0;
		// ground check
		hit = Physics2D.Linecast(transform.position, groundCheck1.position, 1 << LayerMask.NameToLayer("Ground"));
		// check ground near wall
		if(hit.collider == null){
			if(goY == 1){
				// check up stair
				if(transform.position.y < player.position.y - 3F){
					// More than 3 units below the player: jump only off a stair top, otherwise
					// turn back.
					if(hitLast == app.tag_upstairtop) jump();
					else flip(true);
				}else if(hitLast != string.Empty){
					jump();
				}
			}else if(goY == 0){
				if((faceDirection == 1 && transform.position.x > player.position.x) || (faceDirection == -1 && transform.position.x < player.position.x)){
					flip(true);
				}else if(hitLast != string.Empty){
					jump();
				}
			}
			hitLast = string.Empty;
		}else{
			// check up stair
			if(hit.collider.CompareTag(app.tag_upstair)){
				if(goY == 1){
					rigidbody2D.velocity = new Vector2(speedRun*faceDirection, speedRun);
				}else if(goY == -1 && hit.collider.tag != hitLast){
					flip(true);
				}
			}
			hitLast = hit.collider.tag;
			isJumping = false;
		}
		//------------------------------
		// edit - jump
		if(isJumping){
			animLeg.SetFloat(app.anim_para_speed, -1);
		}else{
			rigidbody2D.velocity = new Vector2(speedRun*faceDirection, rigidbody2D.velocity.y);
			animLeg.SetFloat(app.anim_para_speed, Mathf.Abs(rigidbody2D.velocity.x) > 0? 1f:0f);
		}
		//------------------------------
		// weapon shoot
		_coolTimeShoot -= Time.deltaTime;
		// The cooldown resets only when attck succeeds, so a refused shot is retried on the next
		// frame.
		if(_coolTimeShoot < 0){
			if((faceDirection == 1 && player.position.x > transform.position.x) || (faceDirection == -1 && player.position.x < transform.position.x)){
				if((isClosedFire && goY == 0 && Mathf.Abs(transform.position.x - player.position.x) < 10f) || !isClosedFire){
					if(sWeapon.attck())_coolTimeShoot = coolTimeShoot;
				}
			}
		}
	}
	
	// on hit wall
	void OnCollisionEnter2D (Collision2D other){
		if(other.gameObject.CompareTag(app.tag_wall)){
			flip(false);
		}else if(other.gameObject.CompareTag(app.tag_ground) || other.gameObject.CompareTag(app.tag_upstair)){
			isJumping = false;
		}
	}
	
	// flip
	public void flip(bool isCheck){
		if(isCheck && isJumping == true) return;
		// Checked flips wait 0.5 s, so a flip at 2.0 s blocks checked flips until 2.5 s; wall
		// flips pass false and skip both guards.
		if(isCheck && Time.time - lastTime_Flip < 0.5f) return;
		lastTime_Flip = Time.time;
		
		faceDirection *= -1;
		Vector3 v = transform.localScale;
		v.x *= -1;
		transform.localScale = v;
	}
	
	void jump(){
		rigidbody2D.AddForce(new Vector2(speedJump.x*faceDirection, speedJump.y), ForceMode2D.Impulse);
		isJumping = true;
	}
}
