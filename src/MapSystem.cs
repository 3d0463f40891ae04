/*
 * Keeps the 10 by 10 board of Tile objects and decides whether a dragged brick fits, where its
 * pieces go and which full lines clear. On a drop MainGame calls Check to turn the brick's shape
 * flags into board cells, FindTrueTile to move the pieces onto them, then AddScore, which scores
 * full lines and calls DestroyBrick to start the clearing effect and a delayed game-over check.
 * FindCheck is the test-only form used to see whether any move is left. Check reuses one list, so
 * its result is only good until the next call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Map System
/// </summary>
public class MapSystem : MonoBehaviour {

	//solt map 
	public List<List<Tile>> tileLst = new List<List<Tile>>();
	//tile dictionary/使用字典存放地砖
	private Dictionary<string, Tile> tileDic = new Dictionary<string, Tile>();
	//the solt break/将被清除的地砖
	private List<List<Tile>> destroyLst = new List<List<Tile>>();
	/// <summary>
	/// Cached Tile prefab, filled on the first getTile call and reused afterwards.
	/// </summary>
	private GameObject tilePrefab;
	//check tile index
	private List<Vec2Int> tempTileV2Lst = new List<Vec2Int>();
	//store bricklst which has brick/存放具有砖块的数组
	private List<GameObject> brickLst = new List<GameObject>();
	//instance class/单例类
	public static MapSystem instance;
	/// <summary>
	/// Returns the MapSystem whose Awake ran last; it is null before any Awake.
	/// </summary>
	public static MapSystem getInstance() {
		return instance;
	}
	// Use this for initialization
	void Awake() {
		instance = this;
		InitTile();
	}
	private void InitTile() {
		int xIndex = 0;
		int yIndex = 0;
		List<Tile> tempLst = null;
		string index;
		// Creates 100 tiles in row order: i = 23 gives x 3 and y 2, since x wraps to 0 and y steps
		// up after every 10.
		for (int i = 0; i < 100; i++) {
			if(xIndex == 10) {
				xIndex = 0;
				yIndex = yIndex + 1;
			}
			GameObject temp = GameObject.Instantiate(getTile());
			Tile tile = temp.GetComponent<Tile>();
			tile.transform.parent = this.transform;
			tile.transform.localPosition = new Vector2(-179 + xIndex * 70, -275 + yIndex * 70);
			tile.transform.localScale = Vector2.one;
			tile.index = new Vec2Int(xIndex, yIndex);
			tile.setIndex(xIndex, yIndex);
			temp.name = i.ToString();
			// The key is x then y as digits, so x 3, y 7 gives "37"; it is unique only because
			// both stay within 0 to 9.
			index = string.Format("{0}{1}",tile.index.x, tile.index.y);
			tileDic.Add(index, tile);
			xIndex++;
		}

		//store x/x轴数据
		for (int i = 0; i < 10; i++) {
			// List i holds every tile with x = i, so tileLst[0] to tileLst[9] are columns ordered
			// by y.
			tempLst = new List<Tile>();
			for(int j = 0; j < 10; j++) {
				index = string.Format("{0}{1}", i, j);
				tempLst.Add(tileDic[index]);
			}
			tileLst.Add(tempLst);
		}

		//store y/y轴数据
		for (int i = 0; i < 10; i++) {
			// These lists hold the tiles with y = i, so tileLst[10] to tileLst[19] are rows, and
			// each tile appears in one column and one row.
			tempLst = new List<Tile>();
			for (int j = 0; j < 10; j++) {
				index = string.Format("{0}{1}", j, i);
				tempLst.Add(tileDic[index]);
			}
			tileLst.Add(tempLst);
		}
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {

	}

	/// <summary>
	/// Get tile prefabs opr/获取预设体（item）
	/// </summary>
	/// <returns>The tile.</returns>
	private GameObject getTile() {
		if (tilePrefab == null) {
			tilePrefab = Resources.Load("Tile") as GameObject;
		}
		return tilePrefab;
	}

	/// <summary>
	/// 检查砖块是否有效
	/// </summary>
	/// <param name="_index"> 地砖的坐标.</param>
	/// <param name="_brick">_brick.</param>
	public List<Vec2Int> Check(Vec2Int _index, Brick _brick) {
		//clear/每次需要清除所有存储点
		tempTileV2Lst.Clear();
		// Cells are added in a fixed order: self, top, topTop, down, downDown, left, leftLeft,
		// right, rightRight, leftTop, leftDown, rightTop, rightDown; FindTrueTile pairs them with
		// the brick's children by position.
		int tempX = 0;
		int tempY = 0;
		//store/储存
		if (_brick.self) {
			tempX = _index.x;
			tempY = _index.y;
			// Any cell off the board empties the list and returns at once, so an empty result
			// means no fit; with left set and _index.x 0, x becomes -1 and the result is empty.
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.top) {
			tempX = _index.x;
			tempY = _index.y + 1;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.topTop) {
			tempX = _index.x;
			tempY = _index.y + 2;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.down) {
			tempX = _index.x;
			tempY = _index.y - 1;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.downDown) {
			tempX = _index.x;
			tempY = _index.y - 2;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.left) {
			tempX = _index.x - 1;
			tempY = _index.y;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.leftLeft) {
			tempX = _index.x - 2;
			tempY = _index.y;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.right) {
			tempX = _index.x + 1;
			tempY = _index.y;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.rightRight) {
			tempX = _index.x + 2;
			tempY = _index.y;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.leftTop) {
			tempX = _index.x - 1;
			tempY = _index.y + 1;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.leftDown) {
			tempX = _index.x - 1;
			tempY = _index.y - 1;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.rightTop) {
			tempX = _index.x + 1;
			tempY = _index.y + 1;
			if (tempX < 0 || tempX > 9 || tempY < 0 || tempY > 9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		if (_brick.rightDown) {
			tempX = _index.x+1;
			tempY = _index.y-1;
			if(tempX<0||tempX>9||tempY<0||tempY>9) {
				tempTileV2Lst.Clear();
				return tempTileV2Lst;
			}
			tempTileV2Lst.Add(new Vec2Int(tempX, tempY));
		}
		return tempTileV2Lst;

	}

	/// <summary>
	/// 寻找有效砖块/far true tile
	/// </summary>
	/// <param name="_lst">_lst.</param>
	/// <param name="_brick">_brick.</param>
	public bool FindTrueTile(List<Vec2Int> _lst, Brick _brick) {
		
		Tile tile = null;
		GameObject brick = null;
		Vec2Int v2 = Vec2Int.zero;
		// Children are copied out first, because moving them onto tiles below takes them off the
		// brick's transform and changes childCount.
		brickLst.Clear();
		for (int i = 0; i < _brick.transform.childCount; i++) {
			brickLst.Add(_brick.transform.GetChild(i).gameObject);
		}

		//check space/检查是否有空间
		for (int i = 0; i < _lst.Count; i++) {
			v2 = _lst[i];
			string index = string.Format("{0}{1}", v2.x, v2.y);
			// An occupied tile fails the drop before anything moves, including a tile still
			// playing its clear effect, whose brickObj stays set.
			tile = tileDic[index];
			//检查地砖是否以及有砖块遮挡
			if (tile.brickObj != null) {
				return false;
			}
		}
		//save data/保存数据
		for (int i = 0; i < _lst.Count; i++) {
			// Child i goes to cell i, so the brick needs at least as many children as Check
			// returned cells.
			brick = brickLst[i];
			v2 = _lst[i];
			string index = string.Format("{0}{1}", v2.x, v2.y);
			tile = tileDic[index];
			tile.brickObj = brick;
			brick.transform.parent = tile.transform;
			brick.transform.localPosition = Vector3.zero;
			brick.transform.localScale = Vector3.one;
			brick.GetComponent<RectTransform>().sizeDelta = new Vector2(65f, 65f);
		}
		//destory item/摧毁砖块
		if (_lst.Count > 0) {
			// The root holds no pieces by now and is removed; with an empty list nothing was moved
			// onto the board.
			Destroy(_brick.gameObject);
		} else {
			return false;
		}
		//display score/显示分数
		MainGame.score = MainGame.score + brickLst.Count;
		// One point per child of the brick, so a four-piece brick adds 4 before any line bonus.
		MainGame.ScoreShow();
		return true;
	}

	/// <summary>
	/// dont break pick/不摧毁地砖
	/// </summary>
	/// <param name="_lst">_lst.</param>
	/// <param name="_brick">_brick.</param>
	public bool FindCheck(List<Vec2Int> _lst, Brick _brick) {
		// Same space test as FindTrueTile without placing, but a tile whose line is clearing counts
		// as free; an empty list means off the board and returns false.
		Tile tile = null;
		Vec2Int v2 = Vec2Int.zero;
		//check sopa/检查是否有空间
		for (int i = 0; i < _lst.Count; i++) {
			v2 = _lst[i];
			string index = string.Format("{0}{1}", v2.x, v2.y);
			tile = tileDic[index];
			if (tile.brickObj != null && !tile.isDestoury) {
				return false;
			}
		}
		if (_lst.Count <= 0) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// add score and check brick/添加分数和检查砖块
	/// </summary>
	public void AddScore() {
		destroyLst.Clear();
		int score = 0;
		// Line bonus grows with count: the first full line scores 10, the second 20, the third 30;
		// three lines give 60.
		int lineCount = 0;
		List<Tile> lineLst = null;
		int brickCount = 0;

		//check row/检查行
		for (int i = 0; i < tileLst.Count; i++) {
			// Counts filled tiles from the line's start and stops at the first empty one, so only
			// a count of 10 means a full line.
			brickCount = 0;
			lineLst = tileLst[i];
			string index;
			//check tiles/检查地砖
			for (int j = 0; j < lineLst.Count; j++) {
				index = string.Format("{0}{1}", lineLst[j].index.x, lineLst[j].index.y);
				if (tileDic[index].brickObj == null) {
					//no break
					break;

				}
				brickCount++;
			}
			//whether breakable
			if (brickCount == 10) {
				destroyLst.Add(lineLst);
				lineCount++;
				score = score + 10 * lineCount;
			}
		}

		//add score/添加得分
		MainGame.score = MainGame.score + score;
		// Runs even when no line is full, so every successful drop pulses the score text.
		MainGame.ScoreShow();
		//destory brick/摧毁砖块
		DestroyBrick();
	}

	/// <summary>
	/// destory brick
	/// </summary>
	public void DestroyBrick(){
		List<Tile> temp = null;
		string index;
		//loop list of break/遍历需要摧毁的地砖
		for (int i = 0; i < destroyLst.Count; i++) {
			temp = destroyLst[i];
			for(int j = 0; j < temp.Count; j++) {
				index = string.Format("{0}{1}", temp[j].index.x, temp[j].index.y);
				// Only flags the tile; Tile.Update shrinks and removes the piece. A tile in both a
				// full row and a full column is flagged twice with no extra effect.
				tileDic[index].ClearBreak();
			}
		}
		StartCoroutine(OverCheck());
	}

	/// <summary>
	/// 摧毁所有砖块，用于点击再来一局
	/// </summary>
	public void DestroyAllBrick() {
		// Walks all 20 lines, so each tile is visited twice, once in its column and once in its
		// row.
		for (int i = 0; i < tileLst.Count; i++) {
			for(int j = 0; j < tileLst[i].Count; j++) {
				if(tileLst[i][j].brickObj != null) {
					Destroy(tileLst[i][j].brickObj);
				}
			}
		}
	}
	/// <summary>
	/// delay game over panel/延迟游戏结束面板
	/// </summary>
	/// <returns>The check.</returns>
	IEnumerator OverCheck() {
		// A real-time wait, unaffected by Time.timeScale and longer than the 0.7 s the tile effect
		// runs at normal speed, so cleared tiles are empty by the check.
		yield return new WaitForSecondsRealtime(1.5f);
		// MainGame resets isRunGameOver right after its own check on mouse-up, so this later call
		// is not skipped.
		MainGame.instance.ShowGameOver();
	}
}

/// <summary>
/// A class, so copies share one object and == compares references; compare x and y instead.
/// </summary>
public class Vec2Int {
	public static Vec2Int zero = new Vec2Int(0, 0);
	public int x;
	public int y;
	public Vec2Int() {

	}
	public Vec2Int(int _x, int _y) {
		x = _x;
		y = _y;
	}
}
