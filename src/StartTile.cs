using UnityEngine;

/// <summary>
/// One of the three waiting slots; brickObj is null once its brick has been placed.
/// </summary>
public class StartTile : MonoBehaviour {

	public GameObject brickObj;
	public GameObject Grid;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Sets the brick/设置砖块
	/// </summary>
	/// <param name="_obj">_obj.</param>
	public void SetBrick(GameObject _obj) {
		GameObject temp = Instantiate(_obj);
		temp.transform.parent = Grid.transform;
		// Copies the slot's local position, so Grid and the slot's parent need matching spaces.
		temp.transform.localPosition = transform.localPosition;
		temp.transform.localScale = Vector3.one;
		brickObj = temp;
	}

	/// <summary>
	/// 清除砖块对象
	/// </summary>
	public void ClearBrickObj() {
		// Destroys the brick but keeps the reference; Unity's == null reports it as gone
		// afterwards.
		Destroy(brickObj);
	}
}
