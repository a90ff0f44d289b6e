/*
 * Scrolls the material's texture along X only while the renderer is visible to a camera, and
 * resets the offset to zero once it leaves view.
 */
using UnityEngine;
using System.Collections;

public class TextureScroll : MonoBehaviour {

	// Script in charge of the UV offset 
	private bool _isVisible;
	private float scrollSpeed = 0.05f;
	private Material _mat;

	// Use this for initialization
	void Awake ()
	{
		_mat = renderer.material;
	}

	void OnBecameVisible(){
		_isVisible = true;	

		// Started by name so that StopCoroutine("Scroll") can stop it.
		StartCoroutine ("Scroll");
	}

	void OnBecameInvisible(){
		_isVisible = false;

		StopCoroutine ("Scroll");
		_mat.mainTextureOffset = Vector2.zero;
	}
	
	IEnumerator Scroll(){
		Vector2 _currentOffset = _mat.mainTextureOffset;
		while (_isVisible) {
			_mat.mainTextureOffset = new Vector2(Time.time * scrollSpeed, _currentOffset.y);
			yield return null;
		}
	}

}
