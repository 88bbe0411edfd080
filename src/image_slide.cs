using System;
using UnityEngine;
[Serializable]
public class image_slide : MonoBehaviour
{
	private float taem;

	private bool play;

	private bool gameovered;

	public virtual void Update()
	{
		// Pins the background to the camera on x and y each frame, keeping its own z so draw depth
		// is unchanged.
		float x = ((Component)Camera.main).transform.position.x;
		Vector3 val = ((Component)this).transform.position;
		val.x = x;
		((Component)this).transform.position = val;
		float y = ((Component)Camera.main).transform.position.y;
		Vector3 val2 = ((Component)this).transform.position;
		val2.y = y;
		((Component)this).transform.position = val2;
		if (play)
		{
			// During play taem climbs 0→1 over 6 s (about 0.0028 per frame at 60 fps), scrolling
			// the texture horizontally.
			if (!(taem >= 1f))
			{
				taem += Time.deltaTime / 6f;
				((Component)this).renderer.material.SetTextureOffset("_MainTex", new Vector2(taem, 0f));
			}
			else
			{
				// Wraps to 0. The offset is not updated on the frame it wraps.
				taem = 0f;
			}
		}
		else if (gameovered)
		{
			if (!(taem >= 1f))
			{
				// On game over the texture scrolls vertically, three times faster: one cycle per 2
				// s.
				taem += Time.deltaTime / 2f;
				((Component)this).renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, taem));
			}
			else
			{
				taem = 0f;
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

	public virtual void Main()
	{
	}
}
