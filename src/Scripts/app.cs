/*
 * Keeps the string keys that scenes and scripts share (object names, tags, the ground layer and
 * animator parameters), together with game-wide state (player switch, grade, score, camera view)
 * and two helpers: one adds to the score and one turns an aim into a weapon angle.
 */
using UnityEngine;

public static class app {
	// names
	public const string name_player = "player";
	public const string name_enemys = "enemys";
	public const string name_grounds = "grounds";
	// tags
	public const string tag_player = "Player";
	public const string tag_enemy = "enemy";
	public const string tag_ground = "ground";
	public const string tag_wall = "wall";
	public const string tag_upstair = "upstair";
	public const string tag_upstairtop = "upstairtop";
	// layers
	public const string layer_ground = "Ground";
	// animator parameters
	public const string anim_para_speed = "speed";
	public const string anim_para_gun_angle = "gun_angle";
	public const string anim_para_gun_fire = "gun_fire";
	public const string anim_para_dooropen = "dooropen";
	public const string anim_para_doorclose = "doorclose";
	public const string anim_para_land = "land";
	public const string anim_para_explode = "explode";
	
	public static bool enablePlayer;
	// 화면 왼쪽 반은 이동과 점프, 오른쪽 반은 발사
	public static Rect touchZone_left = new Rect(0, 0, Screen.width/2, Screen.height);
	public static Rect touchZone_right = new Rect(Screen.width/2, 0, Screen.width/2, Screen.height);
	public static int grade;
	public static int score;
	public static script_cameraView cameraView;
	
	public static void addScore(int s){
		score += s;
	}
	
	// 드래그나 조준 방향의 무기 각도 (도), 없으면 0
	public static float getWeapon_RZ(float x, float y){
		if(x == 0 && y == 0) return 0;
		// Abs(x) folds a leftward aim onto the right, so (-1, 1) and (1, 1) both give 45 and (0,
		// -1) gives -90, and every result stays within -90 to 90.
		return Mathf.Atan2(y, Mathf.Abs(x)) * Mathf.Rad2Deg;
	}
}
