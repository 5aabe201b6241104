using UnityEngine;

public class script_cameraView : MonoBehaviour {
	Camera cam;
	
	// Use this for initialization
	void Awake () {
		cam = Camera.main;
		app.cameraView = this;
	}
	
	// 그 위치에서 보이는 화면 가장자리 (직교 카메라는 위치와 상관없다)
	public float getLeft(Vector3 position){
		return cam.transform.position.x - cam.orthographicSize*cam.aspect;
	}
	public float getRight(Vector3 position){
		return cam.transform.position.x + cam.orthographicSize*cam.aspect;
	}
	public float getTop(Vector3 position){
		return cam.transform.position.y + cam.orthographicSize;
	}
	public float getBottom(Vector3 position){
		return cam.transform.position.y - cam.orthographicSize;
	}
}
