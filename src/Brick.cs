using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// brick class
/// </summary>
public class Brick : MonoBehaviour {

	//store different kinds of brick/存放不同种类的砖块
	public List<GameObject> brickObjLst = new List<GameObject>();
	//brick kinds index/砖块的种类
	public int type;
	//start postion/起点位置
	private Vector2 startPositionV2;

	//center of the brick/砖块中心
	public GameObject mainObj;
	//extended picks/扩张方块
	public bool topTop;
	public bool leftTop;
	public bool top;
	public bool rightTop;
	public bool leftLeft;
	public bool left;
	public bool center;
	public bool right;
	public bool rightRight;
	public bool leftDown;
	public bool down;
	public bool rightDown;
	public bool downDown;

	//self brick/砖块本身
	public bool self = true;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		// Children are collected in Start, so brickObjLst stays empty until the first frame after
		// the brick is instantiated.
		InitBrick();
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	}

	/// <summary>
	/// Init main brick/初始化主要砖块
	/// </summary>
	private void InitBrick() {
		// Requires a child named "Brick4"; Find returns null otherwise and .gameObject then
		// throws. Board placement is aimed from this child.
		mainObj = transform.Find("Brick4").gameObject;
		//store every brick/记录每一块砖块
		for (int i = 0; i < transform.childCount; i++) {
			brickObjLst.Add(transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// set brcik position/设置砖块位置
	/// </summary>
	/// <param name="_v2">_v2.</param>
	public void setStartPosition(Vector2 _v2) {
		startPositionV2 = _v2;
	}

	/// <summary>
	/// get main brick startpostion/获取主要砖块的起点位置
	/// </summary>
	/// <returns>The position.</returns>
	public Vector2 getStartPosition() {
		return startPositionV2;
	}

	/// <summary>
	/// moainBrick object position/获取主要砖块的位置
	/// </summary>
	/// <returns>The main position.</returns>
	public Vector3 getMainPosition() {
		// Falls back to the mouse position (screen space) when no center child was found; callers
		// convert this as if it were a world point.
		if (mainObj == null) {
			return Input.mousePosition;
		}
		return mainObj.transform.position;
	}
}
