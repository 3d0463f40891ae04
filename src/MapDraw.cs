using UnityEngine;

/// <summary>
/// grid is never assigned; all methods are empty.
/// </summary>
public class MapDraw : MonoBehaviour {

	private GameObject grid;
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
		

	}

	void LateUpdate () {

	}
}
