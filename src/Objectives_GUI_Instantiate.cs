/*
 * Builds the end-of-level objectives panel and fills it with stars. Awake places the panel under
 * the "GUI" object with three roots, each holding an objective's symbol and text. Start gives an
 * immediate solid star to each objective already met in saved data. CallPanel, raised by the game
 * manager, schedules animated stars for newly met objectives. After each step the roots are
 * reordered by weight, so starred objectives take the first slots.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Objectives_GUI_Instantiate : MonoBehaviour
{

    /// <summary>
    /// Three slot positions; SortObjectiveGameObjectsRoots moves the roots among these slots.
    /// </summary>
    Vector3 _objective_1_Point = new Vector3(-5.3f, -1.88f, 0), _objective_2_Point = new Vector3(0f, -0.95f, 0), _objective_3_Point = new Vector3(5.3f, -1.88f, 0);
    /// <summary>
    /// Base weights are 3, 2 and 1, and only multiples of 3 are added (6 for a saved star, 3 for a
    /// new one), so the weights keep distinct remainders and never tie.
    /// </summary>
    int _objective_1_Weight = 3, _objective_2_Weight = 2, _objective_3_Weight = 1;

    //objectives instantiate - animate star - consider pitch
    public static event Action<GameObject, float> OnAnimateStartPanel;

    //objectives
    public GameObject objective_1_TextObj, objective_2_TextObj, objective_3_TextObj;

    //symbols
    public GameObject timeSphere, blueStoneSphere, medallionSphere;

    //stars
    public GameObject starEmpty, starSolid, starBackground;

    //panel
    public GameObject objectiveMainPanel;

    //holding objects
    GameObject _objective_1_Root, _objective_2_Root, _objective_3_Root;

    //hold star creation info
    bool _objective_1_starHasInstantiated, _objective_2_starHasInstantiated, _objective_3_starHasInstantiated;

    void Awake()
    {
        Transform _guiRoot = GameObject.Find("GUI").transform;

        //instantiate main panel
        GameObject _panelInstance = Instantiate(objectiveMainPanel) as GameObject;
        _panelInstance.transform.position = ScreenPlacement.center;
        _panelInstance.transform.parent = _guiRoot;

        //instantiate background star
        GameObject _panelBackgroundInstance = Instantiate(starBackground) as GameObject;
        _panelBackgroundInstance.transform.parent = _panelInstance.transform;
        // Offset 0.2 along the panel's local forward so the background star sits at a different
        // depth from the roots.
        _panelBackgroundInstance.transform.localPosition = Vector3.forward * 0.2f;

        //create roots
        _objective_1_Root = new GameObject("Objective_1_Root");
        _objective_1_Root.transform.parent = _panelInstance.transform;
        _objective_1_Root.transform.localPosition = _objective_1_Point;

        _objective_2_Root = new GameObject("Objective_2_Root");
        _objective_2_Root.transform.parent = _panelInstance.transform;
        _objective_2_Root.transform.localPosition = _objective_2_Point;

        _objective_3_Root = new GameObject("Objective_3_Root");
        _objective_3_Root.transform.parent = _panelInstance.transform;
        _objective_3_Root.transform.localPosition = _objective_3_Point;

        //symbols
        GameObject _tmpSphere_1;
        _tmpSphere_1 = Instantiate(timeSphere) as GameObject;
        _tmpSphere_1.transform.parent = _objective_1_Root.transform;
        _tmpSphere_1.transform.localPosition = Vector3.zero;

        GameObject _tmpSphere_2;
        _tmpSphere_2 = Instantiate(blueStoneSphere) as GameObject;
        _tmpSphere_2.transform.parent = _objective_2_Root.transform;
        _tmpSphere_2.transform.localPosition = Vector3.zero;

        GameObject _tmpSphere_3;
        _tmpSphere_3 = Instantiate(medallionSphere) as GameObject;
        _tmpSphere_3.transform.parent = _objective_3_Root.transform;
        _tmpSphere_3.transform.localPosition = Vector3.zero;

        //texts
        GameObject _tmpText_1;
        _tmpText_1 = Instantiate(objective_1_TextObj) as GameObject;
        _tmpText_1.transform.parent = _objective_1_Root.transform;
        _tmpText_1.transform.localPosition = Vector3.zero;

        GameObject _tmpText_2;
        _tmpText_2 = Instantiate(objective_2_TextObj) as GameObject;
        _tmpText_2.transform.parent = _objective_2_Root.transform;
        _tmpText_2.transform.localPosition = Vector3.zero;

        GameObject _tmpText_3;
        _tmpText_3 = Instantiate(objective_3_TextObj) as GameObject;
        _tmpText_3.transform.parent = _objective_3_Root.transform;
        _tmpText_3.transform.localPosition = Vector3.zero;
    }

    void OnEnable()
    {
        GameManager.OnCallStarPanel += CallPanel;
    }

    void OnDisable()
    {
        GameManager.OnCallStarPanel -= CallPanel;
    }

    void Start()
    {
        if (ObjectiveManager.Instance.objective_1_Success)
        {
            // This flag keeps CallPanel from adding a second star to an objective that already has
            // one.
            _objective_1_starHasInstantiated = true;
            // A saved success adds 6, more than a new success's 3, so it ranks ahead.
            _objective_1_Weight += 6;
            GameObject _tmpStarObj;
            _tmpStarObj = Instantiate(starSolid) as GameObject;
            _tmpStarObj.transform.parent = _objective_1_Root.transform;
            _tmpStarObj.transform.localPosition = Vector3.zero;
        }

        if (ObjectiveManager.Instance.objective_2_Success)
        {
            _objective_2_starHasInstantiated = true;
            _objective_2_Weight += 6;
            GameObject _tmpStarObj;
            _tmpStarObj = Instantiate(starSolid) as GameObject;
            _tmpStarObj.transform.parent = _objective_2_Root.transform;
            _tmpStarObj.transform.localPosition = Vector3.zero;
        }

        if (ObjectiveManager.Instance.objective_3_Success)
        {
            _objective_3_starHasInstantiated = true;
            _objective_3_Weight += 6;
            GameObject _tmpStarObj;
            _tmpStarObj = Instantiate(starSolid) as GameObject;
            _tmpStarObj.transform.parent = _objective_3_Root.transform;
            _tmpStarObj.transform.localPosition = Vector3.zero;
        }

        //setting objectives in order(if needed)
        SortObjectiveGameObjectsRoots();
    }

    void CallPanel(float waitForPanel, float waitForStar)
    {
        // Delays build up: each new star waits waitForPanel plus one more waitForStar than the
        // star before it.
        float _tmpWaitStar = waitForPanel;
        float _tmpPitch = 1;
        // Pitch rises by 0.25 for each further star: 1, then 1.25, then 1.5.
        float _tmpStep = 0.25f;
        bool _firstCreation = true;

        // Example: with waitForPanel 1, waitForStar 0.5 and new successes on objectives 1 and 3,
        // stars appear at 1.5 s with pitch 1 and at 2.0 s with pitch 1.25, and
        // starAnimationsDuration becomes 1.0.
        if (ObjectiveManager.Instance.objective_1_Success && !_objective_1_starHasInstantiated)
        {
            _tmpWaitStar += waitForStar;
            _objective_1_Weight += 3;
            if (_firstCreation)
            {
                _firstCreation = false;
                _tmpPitch = 1f;
            }
            else _tmpPitch += _tmpStep;

            StartCoroutine(GetTheStarObject(_tmpWaitStar, _objective_1_Root.transform, _tmpPitch));
        }

        if (ObjectiveManager.Instance.objective_2_Success && !_objective_2_starHasInstantiated)
        {
            _tmpWaitStar += waitForStar;
            _objective_2_Weight += 3;
            if (_firstCreation)
            {
                _firstCreation = false;
                _tmpPitch = 1f;
            }
            else _tmpPitch += _tmpStep;

            StartCoroutine(GetTheStarObject(_tmpWaitStar, _objective_2_Root.transform, _tmpPitch));
        }

        if (ObjectiveManager.Instance.objective_3_Success && !_objective_3_starHasInstantiated)
        {
            _tmpWaitStar += waitForStar;
            _objective_3_Weight += 3;
            if (_firstCreation)
            {
                _firstCreation = false;
                _tmpPitch = 1f;
            }
            else _tmpPitch += _tmpStep;

            StartCoroutine(GetTheStarObject(_tmpWaitStar, _objective_3_Root.transform, _tmpPitch));
        }

        //panel animate
        GameManager.Instance.starAnimationsDuration = _tmpWaitStar - waitForPanel;

        //setting objectives in order(if needed)
        SortObjectiveGameObjectsRoots();
    }

    IEnumerator GetTheStarObject(float waitTime, Transform rootObject, float pitch)
    {
        yield return new WaitForSeconds(waitTime);
        GameObject _tmpStarObj;
        _tmpStarObj = Instantiate(starSolid) as GameObject;
        _tmpStarObj.transform.parent = rootObject;
        _tmpStarObj.transform.localPosition = Vector3.zero;

        // Listeners receive the new star and its pitch to animate it; the star is placed whether
        // or not anyone listens.
        if (OnAnimateStartPanel != null) OnAnimateStartPanel(_tmpStarObj, pitch);

    }

    void SortObjectiveGameObjectsRoots()
    {
        //sort

        Dictionary<GameObject, int> _dicObjRoots = new Dictionary<GameObject, int>(3);
        // Rebuilt on each call from the current weights.
        _dicObjRoots.Add(_objective_1_Root, _objective_1_Weight);
        _dicObjRoots.Add(_objective_2_Root, _objective_2_Weight);
        _dicObjRoots.Add(_objective_3_Root, _objective_3_Weight);

        List<KeyValuePair<GameObject, int>> _sortListObj = _dicObjRoots.ToList();
        // The comparison is reversed, so the highest weight comes first.
        _sortListObj.Sort((firstPair, nextPair) => nextPair.Value.CompareTo(firstPair.Value));

        GameObject firstChild = _sortListObj.ElementAt(0).Key;
        // The highest weight takes the first slot and the lowest the third; for example, saved
        // objective 3 (7), new objective 2 (5) and unmet objective 1 (3) put objective 3 first.
        firstChild.transform.localPosition = _objective_1_Point;

        GameObject secondChild = _sortListObj.ElementAt(1).Key;
        secondChild.transform.localPosition = _objective_2_Point;

        GameObject thridChild = _sortListObj.ElementAt(2).Key;
        thridChild.transform.localPosition = _objective_3_Point;
    }
}
