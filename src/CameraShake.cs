/*
 * Shakes a transform each frame by moving it to a random point within a sphere of radius
 * shakeAmount around the position captured in OnEnable. shakeDuration counts down at deltaTime
 * times decreaseFactor, and once it reaches zero the transform is put back at that position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    
    public Transform camTransform;
	
	
	public float shakeDuration;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;
	
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}
	
	
	void Update()
	{
		if (shakeDuration > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
