/*
 * Drives an enemy that runs along the ground, follows the player's height, jumps or turns at
 * ledges and stairs, and shoots when it faces the player. Awake finds the ground checks, the leg,
 * the body weapon and the player. Update then compares heights, casts down to the back ground
 * check, and steers by the tag it hits. It also sets the run velocity and counts down the shot
 * cooldown. jump sets isJumping, which stops Update from driving horizontal speed until
 * OnCollisionEnter2D touches ground or stairs again.
 */
using UnityEngine;

public class Script_enemy_L2 : Script_enemy {
	// ----------- 모드별 사용 설정 -----------
	public bool isClosedFire;

	// ----------- 전역변수 -----------
	private Transform groundCheckB;
	private Transform groundCheckF;

	private RaycastHit2D hitB;
	private RaycastHit2D hitF;

	private script_weapon sWeapon;
	private Animator animLeg;
	private bool isJumping;
	/// <summary>
	/// Always 1 or -1; it scales run speed and jump impulse, and flip negates it together with
	/// localScale.x.
	/// </summary>
	private float faceDirection = 1f;
	
	// ----------- 설정변수 -----------
	public float speedRun = 2f;

	public Vector2 speedJump = new Vector2(4, 7);

	public float coolTimeShoot = 3f;
	public float coolTimeJump = 2f;

	public bool hasLeg = true;

	void Awake() {
		groundCheckB = transform.Find("groundCheck_B");
		groundCheckF = transform.Find("groundCheck_F");
		if( hasLeg ) 
			animLeg = transform.Find("leg").GetComponent<Animator>();
		sWeapon = transform.Find("body").GetComponent<script_weapon>();

		GameObject player_obj = GameObject.Find(app.name_player);
		if( player_obj != null ) {
			player = player_obj.transform;
		}
	}

	private float _coolTimeShoot;
	
	void Start() {
		if( Random.Range(0, 2) > 0 ) {
			flip(false);
		}
		// The first shot comes after a random delay between 0 and coolTimeShoot.
		_coolTimeShoot = Random.Range(0f, coolTimeShoot);
	}

	private Transform player;
	private int goY;
	/// <summary>
	/// Tag under the back ground check on the last grounded frame; airborne frames set it to empty,
	/// so the edge jumps below fire only on the first frame the ground is lost.
	/// </summary>
	private string hitLast;

	private float _coolTimeJump;

	void Update() {
		if( player == null ) 
			return;

		_coolTimeJump -= Time.deltaTime;
		
		// goY is 1 when the player is more than 1 unit above, -1 when more than 1 below, else 0;
		// e.g. enemy y=0 and player y=2.5 gives 1.
		if( transform.position.y < player.position.y - 1f ) {
			goY = 1;
		} else if( transform.position.y > player.position.y + 1f ) {
			goY = -1;
		} else {
			goY = 0;
		}
		
		hitB = Physics2D.Linecast(transform.position, groundCheckB.position, ( 1 << LayerMask.NameToLayer("Ground") ) );
		if( hitB.collider == null ) {
			if( goY == 1 ) {
				// With the player over 3 units higher, leaving a stair top jumps and any other
				// ledge turns back; with y=0 against 2.5 this test fails and the enemy jumps off
				// the edge instead.
				if( transform.position.y < player.position.y - 3f ) {
					if( hitLast == app.tag_upstairtop ) {
						jump();
					} else {
						flip(true);
					}
				} else if( hitLast != string.Empty ) {
					jump();
				}
			} else if( goY == 0 ) {
				// On the player's level, a ledge while facing away turns the enemy back, and a
				// ledge while facing the player is jumped.
				if( ( faceDirection == 1 && transform.position.x > player.position.x ) || 
				    ( faceDirection == -1 && transform.position.x < player.position.x ) ) {
					flip(true);
				} else if( hitLast != string.Empty ) {
					jump();
				}
			}
			hitLast = string.Empty;
		} else {
			// On stairs it climbs when the player is higher, and turns once when the player is
			// lower and the last frame stood on a different tag.
			if( hitB.collider.CompareTag(app.tag_upstair) ) {
				if( goY == 1 ) {
					rigidbody2D.velocity = new Vector2(speedRun * faceDirection, speedRun);
				} else if( goY == -1 ) {
					if( hitB.collider.tag != hitLast ) {
						flip(true);
					}
				}
			}
			// Flat ground also hit by the front check means a step ahead; the hop is limited by
			// coolTimeJump.
			if( hitB.collider.CompareTag(app.tag_ground) ) {
				// 앞쪽에 뛰어넘을 부분이 있는지
				hitF = Physics2D.Linecast(transform.position, groundCheckF.position, ( 1 << LayerMask.NameToLayer("Ground") ) );
				if( hitF.collider != null ) {
					if( hitF.collider.CompareTag(app.tag_ground) ) {
						if( _coolTimeJump < 0f ) {
							rigidbody2D.velocity = new Vector2(speedRun * faceDirection, speedRun);
							_coolTimeJump = coolTimeJump;
						}
					}
				}
			}
			hitLast = hitB.collider.tag;
		}
		
		// While airborne the leg animation gets -1, and the velocity from jump or the hop is left
		// alone.
		if( isJumping ) {
			if( hasLeg ) {
				animLeg.SetFloat(app.anim_para_speed, -1f);
			}
		} else {
			rigidbody2D.velocity = new Vector2(speedRun * faceDirection, rigidbody2D.velocity.y);
			if( hasLeg ) {
				animLeg.SetFloat(app.anim_para_speed, Mathf.Abs(rigidbody2D.velocity.x) > 0f ? 1f : 0f);
			}
		}

		_coolTimeShoot -= Time.deltaTime;

		if( _coolTimeShoot < 0f ) {
			if( ( faceDirection == 1 && player.position.x > transform.position.x ) || 
			    ( faceDirection == -1 && player.position.x < transform.position.x ) ) {
				// isClosedFire also needs the player on the same level and under 10 units away
				// horizontally. The cooldown restarts only when attck returns true, otherwise it
				// retries next frame.
				if( ( isClosedFire && goY == 0 && Mathf.Abs(transform.position.x - player.position.x) < 10f ) || !isClosedFire) {
					if( sWeapon.attck() ) {
						_coolTimeShoot = coolTimeShoot;
					}
				}
			}
		}
	}
	
	private float lastTime_Flip;

	void OnCollisionEnter2D(Collision2D other) {
		if( other.gameObject.CompareTag(app.tag_wall) ) {
			flip(false);
		} else if( other.gameObject.CompareTag(app.tag_ground) || other.gameObject.CompareTag(app.tag_upstair) ) {
			isJumping = false;
		}
	}

	/// <summary>
	/// isCheck true skips the turn while jumping or within 0.5 s of the last one; false always
	/// turns and still restarts that 0.5 s window.
	/// </summary>
	public void flip(bool isCheck) {
		if( isCheck && isJumping ) {
			return;
		}
		if( isCheck && ( Time.time - lastTime_Flip ) < 0.5f ) {
			return;
		}
		lastTime_Flip = Time.time;
		
		faceDirection *= -1;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	private void jump() {
		rigidbody2D.AddForce(new Vector2(speedJump.x * faceDirection, speedJump.y), ForceMode2D.Impulse);
		isJumping = true;
	}
}
