/*
 * Touch-driven player: the left zone's drag from its start point steers, aims and jumps, and the
 * right zone fires. Stairs are handled apart from flat ground. Update samples touches into deltaX,
 * deltaY and isJump. FixedUpdate applies force, the speed cap, jump velocity and animator values.
 * OnCollisionStay2D clears jumpTime on ground or stairs so the walk animation resumes.
 */
using UnityEngine;

public class Script_player_L1 : Script_player {
	// ----------- 설정변수 -----------
	public float touchOffset = 20f;
	public float speedRunMax = 4f;
	
	public float speedJump = 12f;
	
	public float coolTimeJump = 1.5f;
	
	// ----------- 전역변수 -----------
	private script_weapon sWeapon;
	
	private bool isJump;
	private float jumpTime;
	private float deltaX;
	private float deltaY;
	/// <summary>
	/// Last ground-layer hit of the jump check; its tag chooses between a jump and a stair lift.
	/// </summary>
	private RaycastHit2D hit;
	
	private Transform groundCheck1;
	private Transform groundCheck2;
	
	private Animator animBody;
	private Animator animLeg;
	
	private float _coolTimeJump;
	
	void Awake() {
		groundCheck1 = transform.Find("groundCheck_1");
		groundCheck2 = transform.Find("groundCheck_2");
		
		animBody = transform.Find("body").GetComponent<Animator>();
		animLeg = transform.Find("leg").GetComponent<Animator>();
		sWeapon = transform.Find("body").GetComponent<script_weapon>();
	}
	
	void Start() {
		app.enablePlayer = true;
	}
	
	private UnityEngine.Touch touch;
	private Vector2 touchPos_begin;
	private float _deltaTime;
	
	private float touchFire;
	
	void Update() {
		_deltaTime += Time.deltaTime;
		// Both timers advance even while app.enablePlayer is false.
		_coolTimeJump += Time.deltaTime;
		
		if( !app.enablePlayer ) 
			return;
		
		// With no touches the drag resets, so movement and aim stop.
		if( Input.touchCount == 0 ) {
			deltaX = 0;
			deltaY = 0;
		}
		
		for( int i = 0; i < Input.touchCount; i++ ) {
			touch = Input.GetTouch(i);
			
			if( app.touchZone_left.Contains(touch.position) ) {
				// 모바일
				switch(touch.phase) {
				case TouchPhase.Began: // 눌렀다
					touchPos_begin = touch.position;
					break;
				case TouchPhase.Stationary:
				case TouchPhase.Moved: // 이동
					// The drag is resampled at most every 0.1 s, and between samples the last
					// values stay.
					if( _deltaTime > 0.1f ) {
						_deltaTime = 0;
						deltaX = 0;
						deltaY = 0;
						deltaX = touch.position.x - touchPos_begin.x;
						deltaY = touch.position.y - touchPos_begin.y;
						if( deltaY > touchOffset ) {
							// Casts from the position to the first ground check, and to the second
							// only when the first finds nothing.
							hit = Physics2D.Linecast(transform.position, groundCheck1.position, (1 << LayerMask.NameToLayer(app.layer_ground)));
							if(hit.collider == null) 
								hit = Physics2D.Linecast(transform.position, groundCheck2.position, (1 << LayerMask.NameToLayer(app.layer_ground)));
							if(hit.collider != null) {
								// Ground or a stair top allows a full jump under the cooldown.
								// Plain stairs instead set vertical speed to 0.6 of speedJump (7.2
								// with 12) with no cooldown, so this repeats every 0.1 s sample
								// while the drag stays up.
								if(hit.collider.CompareTag( app.tag_ground ) || hit.collider.CompareTag( app.tag_upstairtop )) {
									if( !isJump && _coolTimeJump > coolTimeJump ) {
										isJump = true;
										_coolTimeJump = 0;
									}
								} else if(hit.collider.CompareTag( app.tag_upstair )) {
									rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, speedJump * 0.6f);
								}
							}
						}
					}
					break;
				case TouchPhase.Ended: // 땜
				case TouchPhase.Canceled:
					deltaX = 0;
					deltaY = 0;
					break;
				}
			}
			
			if( app.touchZone_right.Contains(touch.position) ) {
				switch(touch.phase) {
				case TouchPhase.Began: // 눌렀다
					touchFire = Time.time;
					break;
				case TouchPhase.Stationary:
				case TouchPhase.Moved: // 이동
					// A hold over 1 s plays the charge animation. A release under 1 s calls attck,
					// otherwise attck2 with the held time, e.g. 1.4 s gives attck2(1.4).
					if( ( Time.time - touchFire ) > 1f ) {
						sWeapon.attch2_ReadyAnim(Time.time - touchFire);
					}
					break;
				case TouchPhase.Canceled:
					break;
				case TouchPhase.Ended: // 땜
					if( ( Time.time - touchFire ) < 1f ) {
						sWeapon.attck();
					} else {
						sWeapon.attck2(Time.time - touchFire);
					}
					break;
				}
			}
		}
	}
	
	void FixedUpdate() {
		// jumpTime is 0 only outside a jump, so the leg animation follows speed only then.
		if(jumpTime == 0f) {
			animLeg.SetFloat(app.anim_para_speed, Mathf.Abs(rigidbody2D.velocity.x) > 0f ? 1f : 0f);
		}
		animBody.SetFloat(app.anim_para_gun_angle, app.getWeapon_RZ(deltaX, deltaY));
		
		// A drag past touchOffset turns the player toward it and adds force equal to deltaX, then
		// caps speed, e.g. vx 5 becomes 4 with speedRunMax 4.
		if(Mathf.Abs(deltaX) > touchOffset) {
			if(deltaX > 0 && faceDirection != 1) {
				Flip();
			} else if(deltaX < 0 && faceDirection != -1) {
				Flip();
			}
			rigidbody2D.AddForce(Vector2.right * deltaX);
			if(Mathf.Abs(rigidbody2D.velocity.x) > speedRunMax) {
				rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * speedRunMax, rigidbody2D.velocity.y);
			}
		}
		
		// The jump requested in Update is applied here by setting vertical speed in the physics
		// step.
		if(isJump) {
			animLeg.SetFloat(app.anim_para_speed, -1f);
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, speedJump);
			isJump = false;
			jumpTime = Time.time;
		}
		
		// Horizontal speed under 0.5 snaps to 0, so small drift stops.
		if(rigidbody2D.velocity != Vector2.zero) {
			_velocity = rigidbody2D.velocity;
			if(Mathf.Abs(_velocity.x) < 0.5f) {
				_velocity.x = 0;
			}
			rigidbody2D.velocity = _velocity;
		}
	}
	
	private Vector2 _velocity;
	
	void OnCollisionStay2D (Collision2D other) {
		// Stairs also end the jump state, but only 0.5 s after takeoff, so contact at takeoff does
		// not count as landing.
		if( other.gameObject.CompareTag(app.tag_ground) || other.gameObject.CompareTag(app.tag_upstair) ) {
			if(jumpTime > 0f) {
				if(( Time.time - jumpTime) > 0.5f) {
					jumpTime = 0;
				}
			}
		}
	}
}
