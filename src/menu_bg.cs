using System;
using UnityEngine;
[Serializable]
public class menu_bg : MonoBehaviour
{
	private float taem;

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
			if (!(taem >= 1f))
			{
				taem += Time.deltaTime / 2f;
				((Component)this).renderer.material.SetTextureOffset("_MainTex", new Vector2(taem, 0f));
			}
			else
			{
				taem = 0f;
			}
		}
		else if (gameovered)
		{
			if (!(taem >= 1f))
			{
				// taem is shared by both modes and not reset on a switch, so the new axis starts
				// from the current value.
				taem += Time.deltaTime / 2f;
				((Component)this).renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, taem));
			}
			else
			{
				taem = 0f;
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

	public virtual void Main()
	{
	}
}
