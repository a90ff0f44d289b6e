/*
 * Keeps a count in PlayerPrefs of how many more level loads show the tutorial, and removes the
 * whole tutorial hierarchy once it runs out.
 */
using UnityEngine;

public class TutorialPanelDisabler : MonoBehaviour
{
    private int _tutorialViewCount;

    void Awake()
    {
        // A missing key reads as 0, so the tutorial root is also destroyed when no count has been
        // saved.
        _tutorialViewCount = PlayerPrefs.GetInt("TutorialViewCount");
        if (_tutorialViewCount <= 0)
        { 
            transform.root.gameObject.AddComponent<TutorialPanelDestroyer>();
        }
    }

    void OnEnable()
    {
        GameManager.OnLoadLevel+=LoadLevel;
    }

    void OnDisable()
    {
        GameManager.OnLoadLevel -=LoadLevel;
    }

    private void LoadLevel()
    {
        // The count stops at -1: a stored 2 becomes 1, then 0, then -1, and stays there.
        if (_tutorialViewCount>=0)
        {
            _tutorialViewCount--;
            PlayerPrefs.SetInt("TutorialViewCount", _tutorialViewCount);
        }
    }
}
