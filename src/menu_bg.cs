using System;
using UnityEngine;
[Serializable]
public class menu_bg : MonoBehaviour
{
	private float offset;

	private bool play;

	private bool gameovered;

	public virtual void Start()
	{
		// Every 2 s, picks a random scroll mode, starting immediately.
		InvokeRepeating("change", 0f, 2f);
	}

	public virtual void Update()
	{
		if (play)
		{
			if (offset < 1f)
			{
				offset += Time.deltaTime / 2f;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0f));
			}
			else
			{
				offset = 0f;
			}
		}
		else if (gameovered)
		{
			if (offset < 1f)
			{
				// offset is shared by both modes and not reset on a switch, so the new axis starts
				// from the current value.
				offset += Time.deltaTime / 2f;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, offset));
			}
			else
			{
				offset = 0f;
			}
		}
	}

	public virtual void change()
	{
		// Range with int arguments excludes the maximum, so this is a 50/50 choice between 0 and
		// 1.
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			play = true;
			gameovered = false;
		}
		else
		{
			gameovered = true;
			play = false;
		}
	}
}
