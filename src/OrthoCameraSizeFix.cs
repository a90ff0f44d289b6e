/*
 * Scales this orthographic camera's size by 1.78 over its aspect, optionally capped at maxSize; an
 * aspect of 1.5 turns size 5 into about 5.93.
 */
using UnityEngine;

public class OrthoCameraSizeFix : MonoBehaviour 
{
	public bool useMaxSize;
	public float maxSize;
	
	void Awake ()
	{
		float aspectRatio = 1.78f;
		float screenRatio = camera.aspect;
		float curSize = camera.orthographicSize;
		float newSize = aspectRatio / screenRatio;
		
		camera.orthographicSize = useMaxSize ? Mathf.Min(newSize * curSize, maxSize) : newSize * curSize;
	}	
}
