/*
 * Pools 50 pairs of trail and collect effect objects, built in Awake from two prefabs, parked at
 * an off-screen safe point and parented to this manager. Each GetBluestoneFX call moves the
 * current pair to the spawn position, starts both effects and advances a counter whose getter
 * wraps by the pool size, so the 51st call reuses the first pair. On character reset, Reset parks
 * every pooled object back at the safe point.
 */
using UnityEngine;

public class BlueStoneFxManager : UnitySingleton<BlueStoneFxManager> {
	
	public GameObject trailFXSource;
	public GameObject collectFXSource;

	private GameObject[] _trailFX;
	private GameObject[] _collectFX;

	private int _fxId;
	private Vector3 _safePoint = new Vector3(-100.0f, -100.0f, 0.0f);
	private CameraFollow _cameraFollow;
	private Camera _mainCam;
	private int _totalParticleCount = 50;
	
	public int fxId 
	{
		// The stored counter grows without bound and the modulo maps it into 0–49, so 53 gives
		// slot 3.
		get { return _fxId % _totalParticleCount; }
		set { _fxId = value; }
	}
	public Vector3 trailTarget 
	{
		// Screen point (0, Screen.height) is the top-left corner, and zDistance sets the depth
		// used to convert it to world space.
		get { return _mainCam.ScreenToWorldPoint(new Vector3(0, Screen.height, _cameraFollow.zDistance)); }
	}
	
	private void Awake () 
	{	
		_trailFX = new GameObject[_totalParticleCount];
		_collectFX = new GameObject[_totalParticleCount];
		
		for (int i = 0; i < _totalParticleCount; ++i) 
		{
			// Trail FX
			_trailFX [i] = Instantiate(trailFXSource) as GameObject;
			_trailFX[i].transform.position = _safePoint;
			_trailFX[i].transform.parent = transform;
			
			// Explode FX
			_collectFX[i] = Instantiate(collectFXSource) as GameObject;
			_collectFX[i].transform.position = _safePoint;
			_collectFX[i].transform.parent = transform;
		}
		// The main camera's parent carries the CameraFollow whose zDistance trailTarget reads.
		_cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").transform.parent.GetComponent<CameraFollow>();
		_mainCam = GameObject.FindGameObjectWithTag("MainCamera").camera;
	}
	private void OnEnable () {

		GameManager.OnResetCharacter += Reset;

		return;
	}
	private void OnDisable () {

		GameManager.OnResetCharacter -= Reset;

		return;
	}

	#region Public Methods

	public void GetBluestoneFX (Vector3 spawnPosition) 
	{	
		// Trail FX
		_trailFX[fxId].transform.position = spawnPosition;
		_trailFX[fxId].GetComponent<BlueStoneTrailFX>().MoveTrail();
		
		// Collect FX
		_collectFX[fxId].transform.position = spawnPosition;
		_collectFX[fxId].GetComponent<BlueStoneCollectFX>().PlayCollectFX();
		
		// Incrementing only after both effects are placed keeps the trail and collect of one
		// pickup in the same slot.
		fxId++;

		return;
	}

	#endregion
	
	#region Private Methods

	// This method is called when player restarts the level.
	private void Reset () {
		for (int i = 0; i < _totalParticleCount; ++i) 
		{
			_trailFX[i].transform.position = _safePoint;
			_collectFX[i].transform.position = _safePoint;
		}
		
		return;
	}

	#endregion
}
