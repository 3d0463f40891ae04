using UnityEngine;
using UnityEngine.UI;

public class Tile : MonoBehaviour 
{
	//index/坐标
	public Vec2Int index;
	//x index
	public int xIndex;
	//y index
	public int yIndex;
	/// <summary>
	/// Tile state values; setBrick stores TILE_HAVE_BRICK.
	/// </summary>
	public const int TILE_HAVE_BRICK = 1;
	public const int TILE_NO_BRICK = 0;
	//destory/摧毁
	public bool isDestoury;
	//brick object/砖块对象
	public GameObject brickObj;
	//default tileType No brick/默认tileType为1代表已经拥有砖块
	public int tileType;
	//parament for destory/参数：用于摧毁效果
	private float destroyTime;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () 
	{
		
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () 
	{
		//destory effect/摧毁效果
		if (isDestoury) {
			// Ends the effect after 0.7 s or once scale reaches 0. The per-frame shrink is the
			// total time so far, so it speeds up. brickObj must not be null while isDestoury is
			// set.
			if (destroyTime > 0.7 || brickObj.transform.localScale.x <= 0) {
				Destroy(brickObj);
				brickObj = null;
				isDestoury = false;
				destroyTime = 0;
				return;
			}
			destroyTime += Time.deltaTime;
			// Vector3 with two arguments sets z to 0.
			brickObj.transform.localScale = new Vector3(brickObj.transform.localScale.x - destroyTime, brickObj.transform.localScale.y - destroyTime);
		}
	}

	/// <summary>
	/// index value by xindex , yindex/通过x和y索引确定
	/// </summary>
	/// <param name="_xIndex">_x index.</param>
	/// <param name="_yIndex">_y index.</param>
	public void setIndex(int _xIndex, int _yIndex) {
		xIndex = _xIndex;
		yIndex = _yIndex;
	}

	/// <summary>
	/// Sets the brick/设置砖块
	/// </summary>
	/// <param name="_obj">_obj.</param>
	public void setBrick(GameObject _obj) {
		brickObj = _obj;
		isDestoury = false;
		//setted brick/设置砖块
		setTileType(TILE_HAVE_BRICK);
	}
	/// <summary>
	/// Gets the brick/获取砖块对象
	/// </summary>
	/// <returns>The brick.</returns>
	public GameObject getBrick() {
		return brickObj;
	}

	/// <summary>
	/// 获取砖块种类
	/// </summary>
	/// <returns>The tile type.</returns>
	public int getTileType() {
		return tileType;
	}
	/// <summary>
	/// 设置砖块种类
	/// </summary>
	/// <param name="_type">_type.</param>
	public void setTileType(int _type) {
		tileType = _type;
	}
	
	/// <summary>
	/// break brick/清除砖块
	/// </summary>
	public void ClearBreak() {
		// Only starts the effect; brickObj stays set, so no drop can take the tile until Update
		// clears it.
		isDestoury = true;
	}
}
