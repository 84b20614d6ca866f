/*
 * Publishes the most recently awakened instance through a static field.
 */
using UnityEngine;
public class Cubes : MonoBehaviour {

	public static Cubes instance;

	void Awake(){
		instance = this;
	}
}
