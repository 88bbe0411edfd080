/*
 * Tiles each background layer endlessly: once a layer's newest copy reaches x <= 0, a new copy of
 * its template is spawned ObjSpace units to its right.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {
	
	[System.Serializable]
	public class BackgroundVars
	{
		public GameObject Obj;
		[HideInInspector]
		public GameObject LastObj;
		public float ObjSpace = 40f;
	}
	
	public BackgroundVars[] Background;

	void Awake()
	{
		if(Background.Length > 0)
		{
			foreach(BackgroundVars Vars in Background)
			{
				// The template object in the scene serves as the first tile.
				Vars.LastObj = Vars.Obj;
			}
		}
	}

	void Update () 
	{
		if(Background.Length > 0)
		{
			foreach(BackgroundVars Vars in Background)
			{
				if(Vars.LastObj.transform.position.x <= 0)
				{
					Vars.LastObj = (GameObject) Instantiate(Vars.Obj, new Vector3(Vars.LastObj.transform.position.x + Vars.ObjSpace, Vars.LastObj.transform.position.y, Vars.LastObj.transform.position.z), Quaternion.identity);
				}
			}
		}
	}
}
