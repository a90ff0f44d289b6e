/*
 * Draws a two-point line from a fixed rope start to the spider's moving transform, and refreshes
 * the end point each frame only while a CheckDistance trigger reports the player near. Awake looks
 * for the CheckDistance on a sibling first and falls back to a child. It sets both points once, so
 * the rope is drawn before the player ever arrives.
 */
using UnityEngine;
using System.Collections;

public class SpiderEnemyRope : MonoBehaviour 
{
	private LineRenderer	_lineRenderer;

	private Vector3			_startPos;

	private Transform		_endTransform;

	private CheckDistance	_checkDistance;
	private bool			_isPlayerNear;

	private void Awake()
	{
		// The start is read once as a world position; afterwards only point 1 is ever updated.
		_startPos 			= transform.FindChild("_RopeStart").position;
		_endTransform 		= transform.FindChild("_Transform");

		if(transform.parent.FindChild("_CheckDistance"))
		{
			_checkDistance = transform.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>();
		}
		else
		{
			_checkDistance = transform.FindChild("_CheckDistance").GetComponent<CheckDistance>();
		}

		_lineRenderer		= transform.FindChild("_RopeStart").gameObject.GetComponent<LineRenderer>();	

		_lineRenderer.SetVertexCount(2);

		_lineRenderer.SetPosition(0, _startPos);
		_lineRenderer.SetPosition(1, _endTransform.position);
	}

	private void OnEnable()
	{
		_checkDistance.OnPlayerTrigger 	+= PlayerEnter;
	}

	private void OnDisable()
	{
		_checkDistance.OnPlayerTrigger 	-= PlayerEnter;
	}

	private void PlayerEnter(bool isPlayerNear)
	{
		_isPlayerNear 		= isPlayerNear;

		if(_isPlayerNear)
		{
			StartCoroutine("MoveRope");
		}
		else
		{
			StopCoroutine("MoveRope");
		}
	}

	private IEnumerator MoveRope()
	{
		while(_isPlayerNear)
		{
			_lineRenderer.SetPosition(1, _endTransform.position);
			yield return null;
		}
	}
}
