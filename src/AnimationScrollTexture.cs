/*
 * Scrolls the renderer's main texture vertically at a steady, time-driven rate.
 */
using System;
using UnityEngine;

[Serializable]
public partial class AnimationScrollTexture : MonoBehaviour
{
	public float Speed;
	
	public AnimationScrollTexture ()
	{
		this.Speed = .25f;
	}
	
	public virtual void FixedUpdate ()
	{
		// At Speed 0.25, the offset reaches -1 after 4 seconds.
		float offset = Time.time * - this.Speed;
		this.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0, offset);
	}
	
	public virtual void Main ()
	{
	}
}
