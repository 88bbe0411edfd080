using UnityEngine;

/// <summary>
/// Start and Update are empty; the class has no behaviour.
/// </summary>
public class GUIManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
