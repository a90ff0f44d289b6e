/*
 * Keeps a Projector blob shadow at a fixed world rotation, whatever its parent's rotation, and
 * switches that rotation on climbing events. Climb-up and climb-down events select a zero
 * rotation. Horizontal-mode and character-reset events restore the downward (90,0,0) rotation.
 * Every handler also restores the projector's near clip plane and orthographic size to the values
 * read in Awake.
 */
using UnityEngine;

public class BlobShadow : MonoBehaviour
{
	private Projector _blobShadowProjector;
	private Transform _transform;
	private Vector3 _eulerAngle;
	private Vector3 _defaultEulerAngle = new Vector3(90, 0, 0);
	private Vector3 _verticalModeEulerAngle = Vector3.zero;
	private float _nearClipPlane;
	private float _defaultNearClipPlane;
	private float _orthoSize;
	private float _defaultOrtheSize;

	private void Awake()
	{
		_transform = transform;
		// Needs a Projector on the same object, and its starting settings must already be in place
		// because Awake captures them here.
		_blobShadowProjector = GetComponent<Projector>();
		_eulerAngle = _defaultEulerAngle;
		_defaultNearClipPlane = _blobShadowProjector.nearClipPlane;
		_defaultOrtheSize = _blobShadowProjector.orthoGraphicSize;
	}
	
	private void OnEnable()
	{
		PlayerMotor.OnClimbUpEnter += VerticalMode;
		PlayerMotor.OnClimbDownEnter += VerticalMode;
		PlayerState.OnHorizontalMode += HorizontalMode;
		GameManager.OnResetCharacter += Reset;
	}
	private void OnDisable()
	{
		PlayerMotor.OnClimbUpEnter -= VerticalMode;
		PlayerMotor.OnClimbDownEnter -= VerticalMode;
		PlayerState.OnHorizontalMode -= HorizontalMode;
		GameManager.OnResetCharacter -= Reset;
	}

	/// <summary>
	/// Runs after every Update, so the rotation set here replaces whatever the parent's rotation
	/// gave the object that frame.
	/// </summary>
	private void LateUpdate()
	{
		// Force blob shadow effect always look at the ground.
		_transform.eulerAngles = _eulerAngle;
	}

	private void SetNearClipPlane(float value)
	{
		_blobShadowProjector.nearClipPlane = value;
	}

	private void SetOrthoSize(float value)
	{
		_blobShadowProjector.orthoGraphicSize = value;
	}

	private void VerticalMode()
	{
		_eulerAngle = _verticalModeEulerAngle;
		SetOrthoSize(_defaultOrtheSize);
		SetNearClipPlane(_defaultNearClipPlane);
	}

	private void HorizontalMode()
	{
		_eulerAngle = _defaultEulerAngle;
		SetOrthoSize(_defaultOrtheSize);
		SetNearClipPlane(_defaultNearClipPlane);
	}

	private void Reset()
	{
		_eulerAngle = _defaultEulerAngle;
		SetOrthoSize(_defaultOrtheSize);
		SetNearClipPlane(_defaultNearClipPlane);
	}
}
