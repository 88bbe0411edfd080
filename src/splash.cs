/*
 * Sets ShowAdd to 0 so the next scene may show an ad, then loads scene 1 from Start, drawing
 * texture a over the full screen meanwhile.
 */
using System;
using UnityEngine;
[Serializable]
public class splash : MonoBehaviour
{
	public Texture a;

	public virtual void Start()
	{
		launch();
	}

	public virtual void launch()
	{
		PlayerPrefs.SetInt("ShowAdd", 0);
		Application.LoadLevel(1);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), a);
	}
}
