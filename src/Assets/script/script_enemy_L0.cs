/*
 * Patrol enemy that walks back and forth at a fixed speed, turning at ledges and near the camera
 * view's edges. It shoots when the player is in front. Update does all steering and shooting, and
 * Flip turns it at most once per 0.5 s.
 */
using UnityEngine;

public class script_enemy_L0 : Script_enemy {
	// ----------- 전역변수 -----------
	private Transform groundCheck1;

	private script_weapon sWeapon;
	private Animator animLeg;
	private float faceDirection = 1f;

	// ----------- 설정변수 -----------
	public float speedRun = 2f;
	public float coolTimeShoot = 3f;

	void Awake() {
		groundCheck1 = transform.Find("groundCheck_1");
		animLeg = transform.Find("leg").GetComponent<Animator>();
		sWeapon = transform.Find("body").GetComponent<script_weapon>();

		GameObject player_obj = GameObject.Find(app.name_player);
		if( player_obj != null ) {
			player = player_obj.transform;
		}
	}

	private float _coolTimeShoot;

	void Start() {
		// Skipped if Time.time is still under 0.5 s, since lastTime_Flip starts at 0.
		Flip();
		_coolTimeShoot = Random.Range(0f, coolTimeShoot);
	}

	private Transform player;

	private float leftBorder;
	private float rightBorder;

	private bool isGrounded = true;
	
	void Update() {
		// No ground between the position and groundCheck1 means a ledge, so it turns.
		isGrounded = Physics2D.Linecast(transform.position, groundCheck1.position, (1 << LayerMask.NameToLayer( "Ground" )));
		if(!isGrounded) Flip();
		
		// Turns 1 unit before the camera view's edge on the side it faces.
		if(faceDirection == 1) {
			rightBorder = app.cameraView.getRight(Vector3.zero);
			if(transform.position.x > rightBorder - 1) {
				Flip();
			}
		} else if(faceDirection == -1) {
			leftBorder = app.cameraView.getLeft(Vector3.zero);
			if(transform.position.x < leftBorder + 1) {
				Flip();
			}
		}
		
		// Vertical speed is reset to 0 every frame, so no fall speed builds up.
		rigidbody2D.velocity = new Vector2(speedRun * faceDirection, 0);
		animLeg.SetFloat(app.anim_para_speed, Mathf.Abs(rigidbody2D.velocity.x) > 0f ? 1f : 0f);

		_coolTimeShoot -= Time.deltaTime;
		// Fires only while facing the player; the cooldown restarts only when attck returns true,
		// otherwise it retries every frame.
		if( player != null && _coolTimeShoot < 0f ) {
			if( ( faceDirection == 1 && player.position.x > transform.position.x ) || 
                ( faceDirection == -1 && player.position.x < transform.position.x ) ) {
				if( sWeapon.attck() ) {
					_coolTimeShoot = coolTimeShoot;
				}
			}
		}
	}
	
	private float lastTime_Flip;

	public void Flip() {
		if( ( Time.time - lastTime_Flip ) < 0.5f ) {
			return;
		}
		lastTime_Flip = Time.time;
		faceDirection *= -1;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
