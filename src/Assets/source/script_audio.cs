using UnityEngine;

public class script_audio : MonoBehaviour {
	public static script_audio instance;
	public AudioClip weapon_1_shoot;
	public AudioClip weapon_2_shoot;
	public AudioClip weapon_3_shoot;
	public AudioClip weapon_4_shoot;
	public AudioClip dead_0;
	public AudioClip pickup_health;
	public AudioClip pickup_bullet;
	public AudioClip dooropen_0;
	public AudioClip doorclose_0;
	AudioSource source;
	
	void Awake () {
		instance = this;
		source = GetComponent<AudioSource>();
	}
	
	public void play_weapon_1_shoot(){
		source.PlayOneShot(weapon_1_shoot);
	}
	public void play_weapon_2_shoot(){
		source.PlayOneShot(weapon_2_shoot);
	}
	public void play_weapon_3_shoot(){
		source.PlayOneShot(weapon_3_shoot);
	}
	public void play_weapon_4_shoot(){
		source.PlayOneShot(weapon_4_shoot);
	}
	public void play_dead_0(){
		source.PlayOneShot(dead_0);
	}
	public void play_pickup_health(){
		source.PlayOneShot(pickup_health);
	}
	public void play_pickup_bullet(){
		source.PlayOneShot(pickup_bullet);
	}
	public void play_dooropen_0(){
		source.PlayOneShot(dooropen_0);
	}
	public void play_doorclose_0(){
		source.PlayOneShot(doorclose_0);
	}
}
