/*
 * Runs one round of a stacking game. A block slides back and forth along x or z. Each accepted
 * click trims the block against the last placed block, stacks a copy under Cubes, switches axis
 * and lifts the slider by 0.5. An offset within deviation extends the perfect streak, which snaps
 * the block, can widen it and scores more; an offset larger than the block ends the game. Points
 * per step are stacked so ReturnStep can undo the top block, and ResetPlayer, run on every enable,
 * restores the starting state after a delay.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour {
    public float speed;					    //速度
    private bool isBorder;					//碰壁
    private float border;					//界限
    /// <summary>
    /// True while the delayed Reset runs; during that time Update neither moves the block nor reads
    /// clicks.
    /// </summary>
    private bool isReset;                   //是否失败复原

    /// <summary>
    /// Last placed block and the reference for trimming; Shrink uses the Cubes base instead while
    /// Cubes has no children.
    /// </summary>
    private GameObject cube;				//缓存 Cubes 的最后一个子物体,控制位置
    private GameObject dropCube;            //缓存掉落方块间接控制使用到生成立方体
    public GameObject Cubes;				//水平y=0的所有方块父物体
    public GameObject Waste;				//移除的方块父物体
    public GameObject MainCamera;			//主摄像机
    public GameObject PerfectSprite;	    //Prefect!图片

    private Vector3 direction;              //移动的方向

    private bool isPerfect;                 //是否触发 Perfect!
    /// <summary>
    /// Length of the perfect streak; it is also what a perfect placement scores and which sound it
    /// plays.
    /// </summary>
    private int perfect;					//获取 Perfect!数
    /// <summary>
    /// Largest offset along the moving axis that still counts as perfect; Reset sets it to 0.15.
    /// </summary>
    private float deviation;				//偏差值

    private bool isPerfectPoint;			//触发图片,非减单位

    AudioSource[] Sounds;                   //scritp 组件的音效
    public Transform addPoint;
    /// <summary>
    /// Points each placement added, newest on top, so ReturnStep subtracts exactly what the undone
    /// block gave.
    /// </summary>
    private Stack<int> addNumber = new Stack<int> (); //每步增加的分数


    private bool isResetStep;               //是否重置步骤

    private bool canGoOn;

    /* 获取 Script 的音效组件 */
    void Start () {
		Sounds = MainCamera.GetComponents<AudioSource> ();
	}

	void OnEnable (){
		ResetPlayer ();
	}

	void Update () {
		if (GameStatusManager.Instance.gameState == GameStatusManager.GameState.GAME && !isReset && !isResetStep) { 
			OnClick (); 
			// Checked again because OnClick may have just ended the game, and the failed block
			// must then fall instead of sliding.
			if (GameStatusManager.Instance.gameState == GameStatusManager.GameState.GAME) {
				Mobile ();
				transform.position += direction * Time.deltaTime * speed;
			}
		}

		// D passes ScoreManager's current return-step count to ReduceReturnStep; A adds one return
		// step.
		if(Input.GetKeyDown(KeyCode.D)) {
			ScoreManager.Instance.ReduceReturnStep (ScoreManager.Instance.GetReturnStep ());
		}

		if(Input.GetKeyDown(KeyCode.A)) {
			ScoreManager.Instance.IncreaseReturnStep (1);
		}

	}


	/* 玩家触发按钮时 */
	void OnClick () {
		if(Input.GetMouseButtonDown(0)){

			PointerEventData eventData = new PointerEventData(EventSystem.current); // 使用上前触发位置

			eventData.position = new Vector2(Input.mousePosition.x,Input.mousePosition.y);

			var results = new List<RaycastResult>();
			EventSystem.current.RaycastAll (eventData, results); // 由于是 UI 可使用 EventSystem 控制 UI 位置。


			// Only the topmost UI hit matters. If it has the ReturnStepButton tag, the click is
			// left to that button, so an undo does not also place a block.
			if (results.Count != 0) {
				canGoOn = true;
				if (results [0].gameObject.tag == "ReturnStepButton") {
					canGoOn = false;
				}
			} else {
				canGoOn = true;
			}


			if(canGoOn){
				Shrink ();						// 裁剪多余位置
				if (GameStatusManager.Instance.gameState == GameStatusManager.GameState.GAME) {
					if (isPerfect) {
						if (cube != null) {
							// Snaps a perfect hit to exactly 0.5 above the last block or the base,
							// which removes the small offset that was allowed.
							transform.position = cube.transform.position + new Vector3 (0, 0.5f, 0);
						} else {
							transform.position = Cubes.transform.position + new Vector3 (0, 0.5f, 0);
						}
						// From the seventh perfect in a row, each perfect widens the block by 0.2
						// along the moving axis, for as long as the width is under 3. The 0.1
						// shift means only the leading side grows, for example width 2.4 becomes
						// 2.6.
						if (perfect >= 7) {
							if (direction == Vector3.forward && transform.localScale.z < 3f || direction == Vector3.right && transform.localScale.x < 3f) {
								transform.localScale += direction * 0.2f;
								transform.position += direction * 0.1f;
							}
						}
						// Shows the sprite under the block, 0.3 larger than its footprint and
						// fully opaque, and PerfectSpriteManager then fades it.
						PerfectSprite.transform.position = transform.position - Vector3.up * 0.25f; //浮动图片

						PerfectSprite.transform.localScale = new Vector3 (transform.localScale.x + 0.3f, transform.localScale.z + 0.3f, 1);

						PerfectSprite.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1);

						isPerfectPoint = true;

						isPerfect = false;
					}

					cube = GameObject.CreatePrimitive (PrimitiveType.Cube); //缓存新建立方体

					cube.transform.position = transform.position;			//控制大小位置

					cube.transform.localScale = transform.localScale;		//控制大小位置

					cube.transform.SetParent (Cubes.transform);				//作为 Cubes 子物体

					cube.GetComponent<Renderer> ().material.color = gameObject.GetComponent<Renderer> ().material.color; //伪随机颜色

					cube.GetComponent <Renderer>().material.mainTexture = gameObject.GetComponent<Renderer>().material.mainTexture;

					ColorManager.Instance.ChangeBackGroundColor (); //背景颜色变化

					if (direction == Vector3.right) {
						direction = Vector3.forward;				//方向变化
					} else {
						direction = Vector3.right;					//方向变化
					}
					// Speed may be negative after a bounce, so each new pass starts moving in the
					// positive direction.
					speed = Mathf.Abs (speed);
					// The latch starts set, so a block that begins just beyond the border is not
					// flipped by Mobile straight away.
					isBorder = true;

					transform.position += new Vector3 (0, 0.5f, 0);     //高度变化

					// Moves the block back relative to its position: with border 4 and a block
					// placed near z=0, the new pass starts near z=-4.
					transform.position += direction * -border;

					ColorManager.Instance.ChangeColor (); //块颜色变化

					// The block starts at y=0.5 and rises 0.5 per placement, so this first holds
					// after the third block, at y=2.0.
					if (transform.position.y > 1.75f){ //高度超过1.75后相机开始跟随移动
						GameStatusManager.Instance.isCameraMobile = true;
					}

					// A perfect adds the streak length, so the third perfect in a row gives +3;
					// otherwise the placement adds 1. The amount is pushed for ReturnStep and
					// shown as camera-facing text for 0.2 seconds.
					if (isPerfectPoint) {

						isPerfectPoint = false;
						GameObject addText = new GameObject ();
						addText.AddComponent<TextMesh> ();
						addText.GetComponent<Transform> ().rotation = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Transform> ().rotation;
						addText.GetComponent<Transform> ().localScale = new Vector3 (0.1f, 0.1f, 0.1f);
						addText.GetComponent<TextMesh> ().fontSize = 60;
						addText.GetComponent<TextMesh> ().color = Color.white;
						ScoreManager.Instance.score += perfect;
						addNumber.Push (perfect);
						addText.GetComponent<Transform> ().position = new Vector3 (addPoint.position.x, transform.position.y, addPoint.position.z);
						addText.GetComponent<TextMesh> ().text = "+" + perfect;
						Destroy (addText, 0.2f);
					} else { 
						GameObject addText = new GameObject ();
						addText.AddComponent<TextMesh> ();
						addText.GetComponent<Transform> ().rotation = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Transform> ().rotation;
						addText.GetComponent<Transform> ().localScale = new Vector3 (0.1f, 0.1f, 0.1f);
						addText.GetComponent<TextMesh> ().fontSize = 60;
						addText.GetComponent<TextMesh> ().color = Color.white;
						ScoreManager.Instance.score += 1;
						addNumber.Push (1);
						addText.GetComponent<Transform> ().position = new Vector3 (addPoint.position.x, transform.position.y, addPoint.position.z);
						addText.GetComponent<TextMesh> ().text = "+" + 1;
						Destroy (addText, 0.2f);
					}



					ScoreManager.Instance.stepNumber++;
				}
				// Every 30th step adds 0.5 to the speed while it is at most 7: starting from 5, it
				// reaches 7.5 at step 150 and stays there.
				if (ScoreManager.Instance.stepNumber % 30 == 0 && ScoreManager.Instance.stepNumber != 0 && speed <= 7f) {
					speed += 0.5f;
				}
			}
		}
	}

	/// <summary>
	/// Bounces the block off ±border on the moving axis. isBorder latches on the first frame past
	/// the border so the speed flips only once; otherwise the sign would flip every frame while
	/// still outside and the block would stick there. The latch clears once the block is back
	/// inside.
	/// </summary>
	void Mobile () {
		if (direction == Vector3.right) {
			if (Mathf.Abs (transform.position.x) > border && !isBorder) {
				isBorder = true;
				speed = -speed;
			}
			if (Mathf.Abs (transform.position.x) <= border) {
				isBorder = false;
			}
		}
		if (direction == Vector3.forward) {
			if (Mathf.Abs (transform.position.z) > border && !isBorder) {
				isBorder = true;
				speed = -speed;
			}
			if (Mathf.Abs (transform.position.z) <= border) {
				isBorder = false;
			}
		}
	}

	/// <summary>
	/// Measures the block against the last placed block, or the Cubes base when none exists, along
	/// the moving axis, and decides between perfect, trim and game over. It then plays the matching
	/// sound.
	/// </summary>
	void Shrink() {
		Vector3 t_distance;
		if (Cubes.transform.childCount == 0) {
			t_distance = transform.position - Cubes.transform.position;
		} else {
			t_distance = transform.position - cube.transform.position;
		}
		if (direction == Vector3.right) {
			// An offset beyond deviation ends the streak. An offset larger than the block's width
			// means there is no overlap: the game ends and the block falls under gravity.
			if (Mathf.Abs (t_distance.x) > deviation) {
				isPerfect = false;
				perfect = 0;
				if (Mathf.Abs (t_distance.x) > transform.localScale.x) {
					GameStatusManager.Instance.gameState = GameStatusManager.GameState.GAMEOVER;
					gameObject.GetComponent<Rigidbody> ().useGravity = true;
					StartCoroutine (StopFalling ());
				} else {
					// The block loses the offset from its width and moves back by half of it,
					// keeping only the overlap. Example: width 3 at x=1 over a block at x=0
					// becomes width 2 at x=0.5. The cut piece, width 1, goes to 0.5+(1+2)/2=2.0
					// and covers the overhang from 1.5 to 2.5.
					transform.localScale -= new Vector3 (Mathf.Abs (t_distance.x), 0, 0);
					transform.position -= new Vector3 (t_distance.x * 0.5f, 0, 0);
					dropCube = GameObject.CreatePrimitive (PrimitiveType.Cube);
					dropCube.transform.SetParent (Waste.transform);
					dropCube.transform.localScale = new Vector3 (Mathf.Abs (t_distance.x), transform.localScale.y, transform.localScale.z);
					// The sign of the offset tells which side overhung; when the offset is
					// negative the piece goes on the lower side.
					if (t_distance.x < 0) {
						dropCube.transform.position = transform.position + new Vector3 ((t_distance.x - transform.localScale.x) * 0.5f, 0, 0);
					}else{
						dropCube.transform.position = transform.position + new Vector3 ((t_distance.x + transform.localScale.x) * 0.5f, 0, 0);
					}
					// The cut piece sits under Waste and gets a Rigidbody so it falls.
					dropCube.AddComponent<Rigidbody>();
					dropCube.GetComponent<Renderer> ().material.color = gameObject.GetComponent<Renderer> ().material.color;
					dropCube.GetComponent<Renderer> ().material.mainTexture = gameObject.GetComponent<Renderer> ().material.mainTexture;
				}
			} else {
				perfect++;
				isPerfect = true;
			}
		} else {
			if (Mathf.Abs (t_distance.z) > deviation) {
				isPerfect = false;
				perfect = 0;
				if (Mathf.Abs (t_distance.z) > transform.localScale.z) {
					GameStatusManager.Instance.gameState = GameStatusManager.GameState.GAMEOVER;
					gameObject.GetComponent<Rigidbody> ().useGravity = true;
					StartCoroutine (StopFalling ());
				} else {
					transform.localScale -= new Vector3 (0, 0, Mathf.Abs (t_distance.z));
					transform.position -= new Vector3 (0, 0, t_distance.z * 0.5f);
					dropCube = GameObject.CreatePrimitive (PrimitiveType.Cube);
					dropCube.transform.SetParent (Waste.transform);
					dropCube.transform.localScale = new Vector3 (transform.localScale.x, transform.localScale.y, Mathf.Abs (t_distance.z));
					if (t_distance.z < 0) {
						dropCube.transform.position = transform.position + new Vector3 (0, 0, (t_distance.z - transform.localScale.z) * 0.5f);
					}else{
						dropCube.transform.position = transform.position + new Vector3 (0, 0, (t_distance.z + transform.localScale.z) * 0.5f);
					}
					dropCube.AddComponent<Rigidbody>();
					dropCube.GetComponent<Renderer> ().material.color = gameObject.GetComponent<Renderer> ().material.color;
					dropCube.GetComponent<Renderer> ().material.mainTexture = gameObject.GetComponent<Renderer> ().material.mainTexture;
				}
			} else {
				perfect++;
				isPerfect = true;
			}
		}
		PlayVoice ();						//播放声音
	}

	/* 失败方块的停止下落 */
	IEnumerator StopFalling () {
		// After one second of falling, the block is stopped, set upright, moved to the start point
		// and deactivated. Activating it again runs OnEnable and therefore ResetPlayer.
		yield return new WaitForSeconds (1f);
		gameObject.GetComponent<Rigidbody> ().useGravity = false;
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector3(0,0,0);
		while (transform.rotation.x != 0 || transform.rotation.y != 0 || transform.rotation.z != 0) {
			gameObject.GetComponent<Rigidbody> ().angularVelocity = new Vector3(0,0,0);
			gameObject.GetComponent<Rigidbody> ().rotation = Quaternion.identity;
			transform.localEulerAngles = new Vector3(0,0,0);
		}
		transform.position = new Vector3 (-4f, 0.5f, 0f);
		gameObject.SetActive (false);
	}

	/* 重置场景 */
	public void ResetPlayer () {
		// Stops Update from acting until the delayed Reset finishes.
		isReset = true;
		// Destroy takes effect at the end of the frame, so childCount stays the same during the
		// loop and each index is reached.
		for (int i=0; i < Cubes.transform.childCount; i++) {
			Destroy (Cubes.transform.GetChild(i).gameObject);
		}
		Cubes.transform.position = new Vector3 (0, 0, 0);
		while (Cubes.transform.rotation.x != 0 || Cubes.transform.rotation.y != 0 || Cubes.transform.rotation.z != 0) {
			Cubes.transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
		StartCoroutine (Reset ());
	}

	/* 异步重置状态 */
	IEnumerator Reset(){
		yield return new WaitForSeconds (0.3f);
		ColorManager.Instance.InitColor();
		ColorManager.Instance.ChangeBackGroundColor();
		UIManager.Instance.SetFade ();
		gameObject.GetComponent<Rigidbody> ().useGravity = false;
		gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
		while (transform.rotation.x != 0 || transform.rotation.y != 0 || transform.rotation.z != 0) {
			gameObject.GetComponent<Rigidbody> ().angularVelocity = new Vector3(0,0,0);
			gameObject.GetComponent<Rigidbody> ().rotation = Quaternion.identity;
			transform.localEulerAngles = new Vector3(0,0,0);
		}
		transform.position = new Vector3 (-4f, 0.5f, 0);
		isBorder = false;
		// Starting values: border 4, speed 5, moving along x from x=-4, and a perfect window of
		// 0.15. Score, step count and the undo stack are cleared.
		border = 4;
		speed = 5;
		direction = Vector3.right;
		isPerfect = false;
		perfect = 0;
		deviation = 0.15f;
		ScoreManager.Instance.score = 0;
		addNumber.Clear ();
		ScoreManager.Instance.stepNumber = 0;
		// Takes color, texture and size from the Cubes base, so the first layer matches it.
		GetComponent<Renderer> ().material.color = Cubes.GetComponent<Renderer> ().material.color;
		GetComponent<Renderer> ().material.mainTexture = Cubes.GetComponent<Renderer> ().material.mainTexture;
		transform.localScale = Cubes.transform.localScale;
		UIManager.Instance.StartFade ();
		isReset = false;
	}

	/* 退回一步 */
	public void ReturnStep () {
		// Undoes the top block. It needs at least one placed block and a matching entry in
		// addNumber, because Stack.Pop throws when the stack is empty.
		isResetStep = true;
		gameObject.GetComponent<Renderer> ().material.color = Cubes.transform.GetChild (Cubes.transform.childCount - 1).GetComponent<Renderer> ().material.color;
		gameObject.GetComponent<Renderer> ().material.mainTexture = Cubes.transform.GetChild (Cubes.transform.childCount - 1).GetComponent<Renderer> ().material.mainTexture;
		// Placed 0.5 above the top block here, the block then drops 0.5 below, ending at the
		// height at which the undone block was placed.
		transform.position = new Vector3 (Cubes.transform.GetChild (Cubes.transform.childCount - 1).GetComponent<Transform> ().position.x, Cubes.transform.GetChild (Cubes.transform.childCount - 1).GetComponent<Transform> ().position.y + 0.5f, Cubes.transform.GetChild (Cubes.transform.childCount - 1).GetComponent<Transform> ().position.z);
		// The block below the top one, or the base, has the size this block had before the undone
		// click trimmed it.
		if ((Cubes.transform.childCount - 2) < 0) {
			transform.localScale = Cubes.transform.lossyScale;
		} else {
			transform.localScale = Cubes.transform.GetChild (Cubes.transform.childCount - 2).GetComponent<Transform> ().lossyScale;
		}
		// Switching the axis back restores the axis on which the undone block was placed.
		if (direction == Vector3.right) {
			direction = Vector3.forward;
		} else {
			direction = Vector3.right;
		}
		if ((Cubes.transform.childCount - 2) < 0) {
			cube = Cubes;
		} else {
			cube = Cubes.transform.GetChild (Cubes.transform.childCount - 2).gameObject;
		}
		Destroy (Cubes.transform.GetChild (Cubes.transform.childCount - 1).gameObject);
		speed = Mathf.Abs (speed);
		isBorder = true;
		transform.position -= new Vector3 (0, 0.5f, 0);
		transform.position += direction * -border;
		ScoreManager.Instance.score -= addNumber.Pop ();
		ScoreManager.Instance.stepNumber--;
		isResetStep = false;
	}

	/* 播放 Perfect!的声音 */
	void PlayVoice () {
		// Sound comes from the main camera's AudioSources: index 0 for a non-perfect click, 1 to 6
		// for a streak of that length, and 7 for seven or more, so at least eight sources are
		// needed.
		if (GameStatusManager.Instance.isPlaySound) {
			if (isPerfect) {
				switch (perfect) {
				case 1:
					Sounds [1].Play ();
					break;
				case 2:
					Sounds [2].Play ();
					break;
				case 3:
					Sounds [3].Play ();
					break;
				case 4:
					Sounds [4].Play ();
					break;
				case 5:
					Sounds [5].Play ();
					break;
				case 6:
					Sounds [6].Play ();
					break;
				default:
					Sounds [7].Play ();
					break;
				}
			}
			else {
				Sounds [0].Play ();
			}
		}
	}
		
}
