using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// main game
/// </summary>
public class MainGame : MonoBehaviour {

	//instance class/单例类
	public static MainGame instance;
	//current brick object/当前砖块的对象
	private GameObject nowObj;
	//current tile object/当前地砖对象
	private Tile tileObj;
	//current mouse position/代表鼠标的位置
	private Vector3 screenPosition;
	//brcik offset/砖块的偏移
	private Vector3 offset;
	//brick object for brick class/面板的砖块对象
	private Brick brickObj;
	/// <summary>
	/// The slot the current drag came from; the snap-back and clearing its brickObj after placement
	/// both use it.
	/// </summary>
	private StartTile startTile;
	//three brick case/三个砖块填充区域
	public StartTile startTile_0;
	public StartTile startTile_1;
	public StartTile startTile_2;
	//brick speed/砖块移动速度
	private int speed = 1500;
	//all kinds of brick Store/所有种类砖块的仓库
	public List<GameObject> brickLst = new List<GameObject>();

	//again game object/再来一局游戏按钮
	public Button againBtn;
	//show score UI/显示得分UI
	public Text scoreText;
	//show score/取消得分显示
	public static bool isShow;
	//store score/当前游戏分数
	public static int score;
	//gameOver Panel/游戏结束面板
	public GameObject gameOverPanel;
	//back/返回
	private bool isBack;
	public bool isRunGameOver;

	void Awake() {
		// Set in Awake so MapSystem's delayed game-over check can reach this instance.
		instance = this;
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		InitStartTile();
		InitBtn();

		gameOverPanel.SetActive(false);
	}
	/// <summary>
	/// Init brick in starttile list/初始化待命区砖块
	/// </summary>
	private void InitStartTile() {
		// Random.Range with ints excludes the max, so indices 0 to 18; brickLst must hold at least
		// 19 prefabs.
		startTile_0.SetBrick(brickLst[Random.Range(0, 19)]);
		startTile_1.SetBrick(brickLst[Random.Range(0, 19)]);
		startTile_2.SetBrick(brickLst[Random.Range(0, 19)]);
	}

	/// <summary>
	/// init button/初始化按钮
	/// </summary>
	private void InitBtn() {
		againBtn.onClick.AddListener(OnClickAgainBtn);
	}

	/// <summary>
	/// show score/显示分数
	/// </summary>
	private void OnGUI() {
		// OnGUI can run several times per frame; it only copies the static score into the label.
		scoreText.text = score.ToString();
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		//select brcik object/玩家选择砖块
		if (Input.GetMouseButtonDown(0)) {
			// A press drags and drops only the brick it picks; brickObj stays null when it picks none.
			brickObj = null;
			//find brcik / 寻找砖块
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			//find object/找到砖块对象
			if (Physics.Raycast(ray, out hit)) {
				// Only a collider tagged "StartTile" whose slot holds a brick starts a drag; a press
				// anywhere else leaves nowObj from before, to finish its snap-back.
				if (hit.collider.gameObject != null) {
					// check object tag for starttile/查看找到的砖块在不在起点区域
					if (hit.collider.gameObject.CompareTag("StartTile") && hit.collider.gameObject.GetComponent<StartTile>().brickObj != null) {
						startTile = hit.collider.gameObject.GetComponent<StartTile>();
						//store brick/储存砖块
						nowObj = startTile.brickObj;
						//store class to brick class/储存砖块为brick类
						brickObj = startTile.brickObj.GetComponent<Brick>();
						//back tag/返回标志
						isBack = true;
						//mouse screen postion/鼠标屏幕位置
						screenPosition = Camera.main.WorldToScreenPoint(nowObj.transform.position);
						//offset/偏移
						offset = nowObj.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));
					}
					
				}
			}

		} else if (Input.GetMouseButton(0)) {
			//push brcik/移动砖块
			if (brickObj != null) {
				//mouse screen postion/鼠标屏幕位置
				Vector3 curScreenPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z);
				//world position/世界坐标
				Vector3 currentPosition = Camera.main.ScreenToWorldPoint(curScreenPosition)+offset;
				//offsetY/Y轴偏移
				nowObj.transform.position = new Vector3(currentPosition.x, currentPosition.y+1f, currentPosition.z);
			}
		} else if (Input.GetMouseButtonUp(0)) {
			//up brick/抬起砖块
			RaycastHit hit;
			if (brickObj != null && Physics.Raycast(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(brickObj.getMainPosition())), out hit)) {
				Debug.DrawRay(brickObj.getMainPosition(), Vector3.forward * 50f, Color.green);
				//check tile tag/查看砖块标签
				if (hit.collider.gameObject.CompareTag("Tile")) {
					//current tile/当前地砖
					tileObj = hit.collider.gameObject.GetComponent<Tile>();
					if(nowObj != null && tileObj != null) {
						Debug.Log("tile name" + tileObj.name + "tile x = " + tileObj.index.x.ToString() + " tile y = " + tileObj.index.y.ToString());
						//save brcik to tile/将当前砖块放置到地砖
						nowObj.transform.position = tileObj.transform.position;
						//tile index/地砖坐标
						List<Vec2Int> tempV2 = MapSystem.getInstance().Check(tileObj.index, brickObj);
						//save to tile/将当前砖块放入待命区
						if(MapSystem.getInstance().FindTrueTile(tempV2, brickObj)) {
							// Line clearing runs only after a successful placement, so the placed
							// cells count toward full lines.
							MapSystem.getInstance().AddScore();
							// Clearing both references makes findBrick see an empty slot and stops
							// the snap-back below.
							nowObj = null;
							startTile.brickObj = null;
							//find have brick/寻找是否已经清空了所有砖块
							findBrick();
							//clear back/取消返回标志
							isBack = false;
						}

					}
				}
			}
			// Runs on every release, placed or not; resetting the guard right after lets the next
			// release check again.
			ShowGameOver();
			isRunGameOver = false;
		}

		if (isBack && !Input.GetMouseButton(0)) {
			// Moves at 1500 local units per second toward the slot once the mouse lets go; a placed
			// brick is excluded because isBack was cleared.
			float distance = speed * Time.deltaTime;
			nowObj.transform.localPosition = Vector3.MoveTowards(nowObj.transform.localPosition, startTile.transform.localPosition, distance);
		}

		//score text pulse/textUI参数
		if (isShow) {
			// Score pulse: grows by 0.05 per frame up to 1.5, then shrinks until under 1 and snaps
			// back to scale 1.
			if (scoreText.transform.localScale.x >= 1.5f) {
				scoreStep = -scoreStep;
			}
			scoreText.transform.localScale = new Vector3(scoreText.transform.localScale.x + scoreStep, scoreText.transform.localScale.y + scoreStep, 1f);
			if (scoreStep < 0) {
				if (scoreText.transform.localScale.x < 1f) {
					isShow = false;
					scoreText.transform.localScale = Vector3.one;
				}
			}
		}
	}
	//score pulse step of the ui
	private static float scoreStep = 0.05f;

	/// <summary>
	/// Finds the brick/寻找砖块
	/// </summary>
	public void findBrick() {
		// Refills all three slots only when every one is empty, never one at a time.
		if (startTile_0.brickObj == null && startTile_1.brickObj == null && startTile_2.brickObj == null) {
			InitStartTile();
		}
	}

	/// <summary>
	///  清空所有砖块
	/// </summary>
	public void ClearAllStartTile() {
		startTile_0.ClearBrickObj();
		startTile_1.ClearBrickObj();
		startTile_2.ClearBrickObj();
	}

	/// <summary>
	/// 重来游戏
	/// </summary>
	public void OnClickAgainBtn() {
		// Destroys tile bricks but leaves each tile's brickObj reference; Unity's == null then
		// treats the destroyed object as null.
		MapSystem.getInstance().DestroyAllBrick();
		ClearAllStartTile();
		InitStartTile();
		score = 0;
		isShow = false;
		gameOverPanel.SetActive(false);
	}

	/// <summary>
	/// score display/得分显示
	/// </summary>
	public static void ScoreShow() {
		isShow = true;
		// Forces the step positive so a pulse restarted mid-shrink grows again.
		scoreStep = Mathf.Abs(scoreStep);
	}

	/// <summary>
	/// True if the slot's brick fits on at least one empty tile, a tile whose line is clearing
	/// counting as empty; an empty slot counts as not fitting.
	/// </summary>
	public bool CheckGame(StartTile _startTile) {
		if(_startTile.brickObj == null) {
			return false;
		}
		Brick tempBrickObj = _startTile.brickObj.GetComponent<Brick>();
		List<Vec2Int> lst = null;
		int index = 0;
		// tileLst holds 20 lines, rows then columns, so every tile is visited twice.
		for (index = 0; index < MapSystem.getInstance().tileLst.Count; index++) {
			for(int i = 0; i < MapSystem.getInstance().tileLst[index].Count; i++) {
				if(MapSystem.getInstance().tileLst[index][i].brickObj == null || MapSystem.getInstance().tileLst[index][i].isDestoury) {
					lst = MapSystem.getInstance().Check(MapSystem.getInstance().tileLst[index][i].index, tempBrickObj);
					if (MapSystem.getInstance().FindCheck(lst, tempBrickObj)) {
						return true;
					} 
				}
			}
		}
		Debug.Log("gameObjectName = " + _startTile.name + "    Index = " + index);
		return false;
	}

	public void ShowGameOver() {
		// Guard against repeated checks until the caller clears isRunGameOver.
		if (isRunGameOver) {
			return;
		}
		isRunGameOver = true;
		if (!CheckGame(startTile_0) && 
			!CheckGame(startTile_1) && 
			!CheckGame(startTile_2)) {
			// Game over needs at least one waiting brick; three empty slots do not end the game.
			if(startTile_0.brickObj != null || 
				startTile_1.brickObj != null ||
				startTile_2.brickObj != null) {
				gameOverPanel.SetActive(true);
			}
		}
	}
}
