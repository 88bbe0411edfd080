/*
 * Keeps this object centred on the main camera in x and y and scrolls its texture: horizontally
 * while playing, vertically after game over, and not at all when still.
 */
using System;
using UnityEngine;
[Serializable]
public class image_slide : MonoBehaviour
{
	private float offset;

	private bool play;

	private bool gameovered;

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.x = Camera.main.transform.position.x;
		position.y = Camera.main.transform.position.y;
		transform.position = position;
		if (play)
		{
			// During play offset climbs 0→1 over 6 s (about 0.0028 per frame at 60 fps), scrolling
			// the texture horizontally.
			if (offset < 1f)
			{
				offset += Time.deltaTime / 6f;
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
				// After game over the scroll runs three times faster, 0→1 in 2 s. offset is not
				// reset on a mode switch, so the vertical scroll starts from the horizontal value.
				offset += Time.deltaTime / 2f;
				renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, offset));
			}
			else
			{
				offset = 0f;
			}
		}
	}

	public virtual void can_play()
	{
		play = true;
		gameovered = false;
	}

	public virtual void game_over()
	{
		gameovered = true;
		play = false;
	}

	public virtual void still()
	{
		gameovered = false;
		play = false;
	}
}
