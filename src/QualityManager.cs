/*
 * Picks a quality level at startup from the CPU core count and the screen width, giving wider
 * screens and more cores lower level indices. The false argument skips expensive changes when
 * switching.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour
{

    int processorCount
    {
        get { return SystemInfo.processorCount; }
    }

    void Awake()
    {
        SetQuality();
    }

    void SetQuality()
    {
        int _width = Screen.width;

        // Example: one core at 800 pixels wide gets level 1; two cores at 800 also get 1, and at
        // 1000 or more get 0. A core count below 1 leaves the level unchanged.
        if (processorCount == 1)
        {
            if (_width < 750)
            {
                QualitySettings.SetQualityLevel(2, false);
            }
            else if (_width >= 750 && _width < 1150)
            {
                QualitySettings.SetQualityLevel(1, false);
            }
            else if (_width >= 1150)
            {
                QualitySettings.SetQualityLevel(0, false);
            }
        }
        else if (processorCount >= 2)
        {
            if (_width < 1000)
            {
                QualitySettings.SetQualityLevel(1, false);
            }
            else if (_width >= 1000)
            {
                QualitySettings.SetQualityLevel(0, false);
            }
        }
    }

}
