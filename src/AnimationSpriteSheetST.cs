/*
 * Animates a sprite sheet by showing one grid cell at a time, chosen from elapsed time.
 */
using System;
using UnityEngine;

[Serializable]
public partial class AnimationSpriteSheetST : MonoBehaviour
{
	public int uvX;
	public int uvY;
	public float fps;
	
	public AnimationSpriteSheetST ()
	{
		this.uvX = 4;
		this.uvY = 2;
		this.fps = 24f;
	}
	
	public virtual void Update ()
	{
		int frame = (int)  (Time.time * this.fps);
		// With the default 4x2 grid at 24 fps, time 1.0 gives frame 24, which wraps to 0.
		frame %= this.uvX * this.uvY;
		Vector2 size = new Vector2 (1f / this.uvX, 1f / this.uvY);
		int column = frame % this.uvX;
		int row = frame / this.uvX;
		// Rows count down from the top, because UV y starts at the bottom.
		Vector2 offset = new Vector2 (column * size.x, 1f - size.y - row * size.y);
		this.GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
		this.GetComponent<Renderer>().material.SetTextureScale ("_MainTex", size);
	}
	
	public virtual void Main ()
	{
	}
}
