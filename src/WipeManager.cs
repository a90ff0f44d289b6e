/*
 * Runs shape wipes between a wipe camera and the main camera through ScreenWipe. It plays a Grow
 * wipe when the scene starts and a Shrink wipe when any of four sources announces a level load.
 * Awake first makes sure the wipe camera and background exist under a holder at the main camera's
 * root. Only one wipe runs at a time: DoWipe sets the flag, and it is cleared when ScreenWipe
 * reports the animation finished.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class WipeManager : MonoBehaviour
{
    [HideInInspector]
    public AnimationCurve curve;
    [HideInInspector]
    public Mesh shapeMesh;
    [HideInInspector]
    public Camera wipeCamera;
    [HideInInspector]
    public GameObject wipeBackGroundGO;

    Camera _camera1, _camera2;

    bool _inProgress;
    bool _swap;

    float _wipeTime = 1f;
    float _rotateAmount = 360f;

    void Awake()
    {
        GameObject _wipeFolder = new GameObject("WipeCameraObjects");
        _wipeFolder.transform.parent = GameObject.FindGameObjectWithTag("MainCamera").transform.root;

        // Instantiates only when no object with the prefab's name exists yet.
        if (!GameObject.Find(wipeCamera.name))
        {
            Camera _wipeCamera = Instantiate(wipeCamera) as Camera;
            _wipeCamera.transform.parent = _wipeFolder.transform;
        }

        if (!GameObject.Find(wipeBackGroundGO.name))
        {
            GameObject _wipeBackgroung = Instantiate(wipeBackGroundGO) as GameObject;
            _wipeBackgroung.transform.parent = _wipeFolder.transform;
        }

        // Both cameras are found by tag, so a WipeCamera-tagged object must exist at this point.
        _camera1 = GameObject.FindGameObjectWithTag("WipeCamera").camera;
        _camera2 = GameObject.FindGameObjectWithTag("MainCamera").camera;
    }

    void OnEnable()
    {
        GameManager.OnLoadLevel += LoadLevel;
        MainMenuManager.OnLoadLevel += LoadLevel;
        IntroManager.OnLoadFirstLevel += LoadLevel;
        TheEndManager.OnLoadMainMenu += LoadLevel;
        ScreenWipe.OnFinishWipeAnimation += WipeFinished;
    }

    void OnDisable()
    {
        GameManager.OnLoadLevel -= LoadLevel;
        MainMenuManager.OnLoadLevel -= LoadLevel;
        IntroManager.OnLoadFirstLevel -= LoadLevel;
        TheEndManager.OnLoadMainMenu -= LoadLevel;
        ScreenWipe.OnFinishWipeAnimation -= WipeFinished;
    }

    void Start()
    {
        DoWipe(ScreenWipe.ZoomType.Grow);
    }

    private void DoWipe(ScreenWipe.ZoomType zoom)
    {
        // Requests that arrive during a running wipe are dropped, not queued.
        if (_inProgress)
            return;

        _inProgress = true;
        // Flips the direction on each wipe: the first (the Grow wipe in Start) passes the wipe
        // camera first, the next passes the main camera first, and so on.
        _swap = !_swap;

        StartCoroutine(ScreenWipe.use.ShapeWipe(_swap ? _camera1 : _camera2, _swap ? _camera2 : _camera1, _wipeTime, zoom, shapeMesh, _rotateAmount, curve));
    }

    // The wipe has ended: the next one may start.
    void WipeFinished()
    {
        _inProgress = false;
    }

    void LoadLevel()
    {
        DoWipe(ScreenWipe.ZoomType.Shrink);
    }
}
