/*
 * Breaks a stone once the player touches its trigger: it shakes the stone, then drops and twists
 * each mesh piece in turn, and stops the player's CharacterController from colliding with it.
 * PiecedStoneTrigger raises the touch event. Each character reset stops the running coroutines and
 * restores everything to the state recorded in Awake. Awake needs a "_Mesh" child whose
 * MeshRenderer children are the pieces.
 */
using UnityEngine;
using System.Collections;

public class PiecedStone : MonoBehaviour
{
    public GameObject stoneTrigger;
	public BoxCollider stoneCollider;
    public Transform piecedStoneTransform;
    public float fallSpeed;
    public float fallRandomness = 0.4f;
    public float fallRange;
	public float shakeDuration;
    public float waitTimeToBreak;
    public float waitTimeToDisableCollision = 0.3f;
	public float shakeSpeed = 25;
	public float shakeAngleMult = 15;
    public AnimationCurve animationCurve;
    public float waitForNextFall;
    [Header("SFX Settings")]
    public bool useSFXOnEnter;
    public AudioClip sfxClipOnEnter;
    public bool useSFXOnDisable;
    public AudioClip sfxClipOnDisable;
	
	private CharacterController _player;
	private Vector3 _piecedStoneTransformStartRotation;
	private Vector3[] _piecesStartPosition;
	private Vector3[] _piecesStartRotation;
    private Transform[] _pieces;

    private void Awake()
    {
		// Starting poses are taken before any coroutine moves them. Piece positions are stored in
		// world space and rotations as local Euler angles, and Reset restores them the same way.
		_piecedStoneTransformStartRotation = piecedStoneTransform.localEulerAngles;
        Transform mesh = piecedStoneTransform.FindChild("_Mesh");
        _pieces = mesh.GetChildsByComponent("MeshRenderer");
		_piecesStartPosition = new Vector3[_pieces.Length];
		_piecesStartRotation = new Vector3[_pieces.Length];
		
		for (int i=0; i < _pieces.Length; i++)
		{
			_piecesStartPosition [i] = _pieces [i].position;
			_piecesStartRotation [i] = _pieces [i].localEulerAngles;
		}
    }
	
	private void Start()
	{
		// Needs an object tagged Player with a CharacterController, because DisableCollision and
		// Reset pass it to Physics.IgnoreCollision.
		_player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>();
	}

    private void OnEnable()
    {
		stoneTrigger.GetComponent<PiecedStoneTrigger>().OnPlayerTriggerEnter += PlayerTriggerEnter;
		GameManager.OnResetCharacter += Reset;
    }

    private void OnDisable()
    {
		// Mirrors OnEnable, so a disabled stone leaves no handler on the trigger or on the static
		// GameManager event.
		stoneTrigger.GetComponent<PiecedStoneTrigger>().OnPlayerTriggerEnter -= PlayerTriggerEnter;
		GameManager.OnResetCharacter -= Reset;
    }

    private void PlayerTriggerEnter()
    {		
		StartCoroutine (BreakStone (waitTimeToBreak));
		StartCoroutine (ShakeStone(shakeDuration));
		StartCoroutine (DisableCollision(waitTimeToDisableCollision));
		if(useSFXOnEnter) PlaySFX(sfxClipOnEnter);
    }

    private IEnumerator BreakStone(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
		if(useSFXOnDisable) PlaySFX(sfxClipOnDisable);

        for (int i = 0; i < _pieces.Length; i++)
        {
            StartCoroutine(MovePieces(_pieces[i], i));
            StartCoroutine(RotatePieces(_pieces[i], i));
        }
    }

    private IEnumerator MovePieces(Transform meshTransform, int id)
    {
        // Piece i starts i * waitForNextFall seconds after the break. For example, index 3 with
        // 0.1 waits 0.3 s.
        yield return new WaitForSeconds(id * waitForNextFall);

		float _t = 0;
        Vector3 _pieceStartPosition = meshTransform.localPosition;
        Vector3 _piecePosition = _pieceStartPosition;
        // With fallSpeed 2 and fallRandomness 0.4, the piece speed lies in [1.2, 2.8]. The loop
        // lasts 1/fallSpeed = 0.5 s, so the curve is sampled up to between 0.6 and 1.4. Its value
        // times fallRange is the drop below the start height.
        float _randomFallSpeed = fallSpeed + Random.Range(-fallSpeed * fallRandomness, fallSpeed * fallRandomness);

        while (_t < (1 / fallSpeed))
        {
            _t += Time.deltaTime;
            _piecePosition.y = animationCurve.Evaluate(_t * _randomFallSpeed) * -fallRange + _pieceStartPosition.y;
            meshTransform.localPosition = _piecePosition;
            yield return null;
        }
    }

    private IEnumerator RotatePieces(Transform meshTransform, int id)
    {
        yield return new WaitForSeconds(id * waitForNextFall);

        float _t = 0;
        Vector3 _pieceLocalEuler = meshTransform.localEulerAngles;
        float _rndRange = 0.4f;
        // Here the spread is a fixed ±0.4 around fallSpeed, not a fraction of it. The curve value
        // scales a random yaw of up to ±50 degrees.
        float _randomFallSpeed = Random.Range(fallSpeed - _rndRange, fallSpeed + _rndRange);
        float _randomRotationVal = Random.Range(-50f, 50f);

        while (_t < (1 / fallSpeed))
        {
            _t += Time.deltaTime;
            _pieceLocalEuler.y = animationCurve.Evaluate(_t * _randomFallSpeed) * _randomRotationVal;
            meshTransform.localEulerAngles = _pieceLocalEuler;
            yield return null;
        }
    }

    private IEnumerator ShakeStone(float time)
    {
        float t = 0;
        float rot = 0;
        float rotMult = 0;
        Vector3 cachedLocalRotation = _piecedStoneTransformStartRotation;
        float randomOffset = Random.Range(0f, 3.14f);

        while (t < time)
        {
            t += Time.deltaTime;
            rotMult = t;
			// The amplitude grows with elapsed time: at t = 0.5 with shakeAngleMult 15, the x tilt
			// swings within ±7.5 degrees. The random phase gives each shake its own start point on
			// the sine.
			rot = rotMult * Mathf.Sin((Time.time + randomOffset) * shakeSpeed) * shakeAngleMult;
			cachedLocalRotation = new Vector3(rot, cachedLocalRotation.y, cachedLocalRotation.z);
			piecedStoneTransform.localEulerAngles = cachedLocalRotation;
            yield return null;
        }
    }

    private IEnumerator DisableCollision(float waitTime)
    {
		yield return new WaitForSeconds (waitTime);
		// From here on, the stone collider no longer blocks the player, until Reset turns this
		// off.
		Physics.IgnoreCollision (stoneCollider, _player, true);
    }
	
	private void PlaySFX(AudioClip clip)
	{
		UnitySingleton<AudioManager>.Instance.PlaySFX3d (clip, transform, 1f, true); 
	}
	
	private void Reset ()
	{
		// Coroutines are stopped first so that a running fall or shake can't overwrite the
		// restored poses on its next frame.
		StopAllCoroutines();
		Physics.IgnoreCollision (stoneCollider, _player, false);
		piecedStoneTransform.localEulerAngles = _piecedStoneTransformStartRotation;
		for (int i=0; i < _piecesStartPosition.Length; i++)
		{
			_pieces [i].position = _piecesStartPosition [i];
			_pieces [i].localEulerAngles = _piecesStartRotation [i];
		}
	}
}
