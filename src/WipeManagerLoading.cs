/*
 * Loading-scene variant of the wipe controller: it finds both cameras, hides the wipe camera, and
 * loads the MainMenu scene as soon as Start runs.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class WipeManagerLoading : MonoBehaviour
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
        _camera1 = GameObject.FindGameObjectWithTag("WipeCamera").camera;
        _camera2 = GameObject.FindGameObjectWithTag("MainCamera").camera;
        // Deactivated so only the main camera renders in this scene.
        _camera1.gameObject.SetActive(false);
    }

    void Start()
    {
        Application.LoadLevel("MainMenu");
    }

    private void DoWipe(ScreenWipe.ZoomType zoom)
    {
        if (_inProgress)
            return;

        _inProgress = true;
        _swap = !_swap;

        StartCoroutine(ScreenWipe.use.ShapeWipe(_swap ? _camera1 : _camera2, _swap ? _camera2 : _camera1, _wipeTime, zoom, shapeMesh, _rotateAmount, curve));
        // Cleared right after the coroutine starts, so this flag never holds back a later call.
        _inProgress = false;
    }

    void LoadLevel()
    {
        DoWipe(ScreenWipe.ZoomType.Shrink);
    }
}
