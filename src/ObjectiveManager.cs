/*
 * Holds one level's three objective results and thresholds: finish time, blue stone count and
 * medallion count. Awake loads the saved results under keys made of the level name plus the
 * objective number. GetResults, raised by the game manager, scores the finished run and saves each
 * success.
 */
using UnityEngine;

public class ObjectiveManager : UnitySingleton<ObjectiveManager>
{
    //holding informations
    public bool objective_1_Success, objective_2_Success, objective_3_Success;

    //thresholds 
    public int _objective_1_Threshold, _objective_2_Threshold, _objective_3_Threshold;

    void Awake()
    {
        // Needs a GameObject named "MANAGERS" in the scene.
        transform.parent = GameObject.Find("MANAGERS").transform;

        //get match informations
        objective_1_Success = PlayerPrefs.GetInt(GameManager.Instance.levelName + "_Objective_1_Success", false ? 1 : 0) == 1 ? true : false;
        objective_2_Success = PlayerPrefs.GetInt(GameManager.Instance.levelName + "_Objective_2_Success", false ? 1 : 0) == 1 ? true : false;
        objective_3_Success = PlayerPrefs.GetInt(GameManager.Instance.levelName + "_Objective_3_Success", false ? 1 : 0) == 1 ? true : false;

        //thresholds
        _objective_1_Threshold = LoadObjectiveXMLData.LoadFromXml(GameManager.Instance.levelName, "time");
        _objective_2_Threshold = LoadObjectiveXMLData.LoadFromXml(GameManager.Instance.levelName, "blueStone");
        // The medallion goal is fixed at three, unlike the two thresholds read from XML.
        _objective_3_Threshold = 3;
    }

    void OnEnable()
    {
        GameManager.OnGetObjectivesResults += GetResults;
    }

    void OnDisable()
    {
        GameManager.OnGetObjectivesResults -= GetResults;
    }

    void GetResults()
    {
        // The time goal is met at or under the threshold; for example, a threshold of 60 and a
        // finish of 58 is a success.
        if (GameManager.Instance.levelCompleteTime <= _objective_1_Threshold)
        {
            objective_1_Success = true;
            // Only successes are written, so a saved success stays saved even when a later run
            // fails and clears the in-memory flag.
            PlayerPrefs.SetInt(GameManager.Instance.levelName + "_Objective_1_Success", true ? 1 : 0);
        }
        else objective_1_Success = false;

        if (GameManager.Instance.blueStoneCount >= _objective_2_Threshold)
        {
            objective_2_Success = true;
            PlayerPrefs.SetInt(GameManager.Instance.levelName + "_Objective_2_Success", true ? 1 : 0);
        }
        else objective_2_Success = false;

        if (GameManager.Instance.medallionCount >= _objective_3_Threshold)
        {
            objective_3_Success = true;
            PlayerPrefs.SetInt(GameManager.Instance.levelName + "_Objective_3_Success", true ? 1 : 0);
        }
        else objective_3_Success = false;

    }
}
