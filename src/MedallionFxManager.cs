/*
 * Owns one trail effect and one collect effect that are reused for every medallion pickup. Both
 * are created in Awake and parked at a far point. GetMedallionFX moves them to the pickup position
 * and triggers them, and a character reset parks them again.
 */
using UnityEngine;

public class MedallionFxManager : UnitySingleton<MedallionFxManager>
{

    public GameObject trailFXSource, collectFXSource;
    GameObject _trailFX, _collectFX;

    CameraFollow _cameraFollow;
    Camera _mainCam;
    /// <summary>
    /// Parking spot for the effects while they are idle.
    /// </summary>
    Vector3 _safePoint = new Vector3(-100, -100, 0);

    //to estimated medallion target
    public Vector3 trailTarget
    {
        // World point at the left screen edge, 80% of the way up, at the follow rig's zDistance
        // depth.
        get { return _mainCam.ScreenToWorldPoint(new Vector3(0, Screen.height*0.8f, _cameraFollow.zDistance)); }
    }

    void Awake()
    {
        //trail
        _trailFX = Instantiate(trailFXSource) as GameObject;
        _trailFX.transform.position = _safePoint;
        _trailFX.transform.parent = transform;

        //collect
        _collectFX = Instantiate(collectFXSource) as GameObject;
        _collectFX.transform.position = _safePoint;
        _collectFX.transform.parent = transform;

        // Requires the MainCamera-tagged object to have a parent that carries CameraFollow.
        _cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").transform.parent.GetComponent<CameraFollow>();
        _mainCam = GameObject.FindGameObjectWithTag("MainCamera").camera;
    }

    void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }


    public void GetMedallionFX(Vector3 spawnPosition)
    {
        _trailFX.transform.position = spawnPosition;
        _trailFX.GetComponent<MedallionTrailFX>().MoveTrail();

        _collectFX.transform.position = spawnPosition;
        _collectFX.GetComponent<MedallionCollectFX>().PlayCollectFX();
    }

    void Reset()
    {
        _trailFX.transform.position = _safePoint;
        _collectFX.transform.position = _safePoint;
    }
}
