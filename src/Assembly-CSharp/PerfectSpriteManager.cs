/*
 * Starts the sprite opaque white, then lowers its alpha by 0.02 per physics step, so it fades out
 * over 50 steps.
 */
using UnityEngine;

public class PerfectSpriteManager : MonoBehaviour {

	void Start () {
		GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
	}
	
	void FixedUpdate(){
		if (GetComponent<SpriteRenderer> ().color.a > 0) {
			float A = GetComponent<SpriteRenderer> ().color.a;
			A = A - 0.02f;
			GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, A);
		}
	}
}
