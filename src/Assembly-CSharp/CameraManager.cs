/*
 * Keeps the camera at a fixed height offset above the player while play runs, and on game over
 * widens the orthographic view each physics step, in proportion to the step count, then reports
 * game over 1.5 seconds after the limit is reached. At start, when sound is on, it plays its
 * AudioSources from index 1 onward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour {
	private float y;
	public GameObject Player;
	public bool isMagnify;					//是否拖近
	AudioSource[] sounds;
	void Start () {
		y = (transform.position - Player.transform.position).y - 0.5f;
		isMagnify = true;
		sounds = GetComponents<AudioSource> ();
		if(GameStatusManager.Instance.isPlaySound){
			for(int i = 1;i < sounds.Length; i++){
				sounds [i].Play ();
			}
		}
	}

	void LateUpdate () {
		if (GameStatusManager.Instance.isCameraMobile && GameStatusManager.Instance.gameState == GameStatusManager.GameState.GAME)
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, Player.transform.position.y + y, transform.position.z),Time.deltaTime * 5);
	}

	void FixedUpdate(){
		if (GameStatusManager.Instance.gameState == GameStatusManager.GameState.GAMEOVER && isMagnify) {
			GetComponent<Camera> ().orthographicSize += ScoreManager.Instance.stepNumber * 0.01f;
			// Example: with 10 steps the size grows by 0.1 per physics step until it reaches
			// sqrt(25 + 3√2), about 5.41.
			if (GetComponent<Camera> ().orthographicSize >= Mathf.Sqrt (Mathf.Pow (ScoreManager.Instance.stepNumber * 0.5f, 2) + 3 * Mathf.Sqrt (2)) + 1 - 1) {
				isMagnify = false;
				StartCoroutine (GameOver ());
			}
		}
	}

	IEnumerator GameOver(){
		yield return new WaitForSeconds (1.5f);
		GameStatusManager.Instance.SetGameOver ();
	}
}
