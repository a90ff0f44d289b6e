/*
 * Reads saved progress from PlayerPrefs: it sums the per-level star, blue stone and medallion keys
 * over levels 1 to 40 and groups stars into worlds of ten levels. It also copies lifetime move
 * counters when the object wakes. Every total is recomputed from the keys on each read, and
 * nothing is cached.
 */
using UnityEngine;

public class GetSaveData : MonoBehaviour
{
    #region PublicVariables
    /// <summary>
    /// Static copies of the saved counters as they were when this component woke; the next Awake
    /// overwrites them.
    /// </summary>
    public static int totalDoubleJumpCountOnLevelStart;
    public static int totalStopCountOnLevelStart;
    public static int totalRollCountOnLevelStart;
    public static int totalGlideTimeOnLevelStart;
    #endregion
    /// <summary>
    /// True only when the saved flag is exactly 1; a missing key reads 0.
    /// </summary>
    public static bool adFreeModeUnlocked { get { return PlayerPrefs.GetInt("HasUnlockedAdFreeMode", 0) == 1 ? true : false; } }
    public static int audioThreshold = 24;
    /// <summary>
    /// Integer division: a max of 57 stones gives 5, and anything under 10 gives 0.
    /// </summary>
    public static int imageThreshold { get { return maxBlueStoneCount / 10; } }
    public static int maxBlueStoneCount { get { return PlayerPrefs.GetInt("MaxBlueStoneCount"); } }
    public static int maxMedallionCount { get { return 120; } }
    /// <summary>
    /// Adds the three objective keys of each of levels 1 to 40; a missing key counts as 0.
    /// </summary>
    public static int totalStar
    {
        get
        {
            int _totalStar = 0;
            int _starCount = 0;
            for (int i = 1; i < 41; i++)
            {
                for (int j = 1; j < 4; j++)
                {
                    _starCount = PlayerPrefs.GetInt("Level_" + i.ToString() + "_Objective_" + j.ToString() + "_Success", 0);

                    _totalStar += _starCount;
                }
            }
            return _totalStar;
        }
    }
    public static int totalBlueStone
    { get { return GetData("_BlueStoneCount"); } }
    public static int totalMedallion
    { get { return GetData("_MedallionCount"); } }
    public static int world_1_TotalStar { get { return WorldTotalStar(1, 10); } }
    public static int world_2_TotalStar { get { return WorldTotalStar(11, 20); } }
    public static int world_3_TotalStar { get { return WorldTotalStar(21, 30); } }
    public static int world_4_TotalStar { get { return WorldTotalStar(31, 40); } }

    /// <summary>
    /// Appends the suffix to "Level_N" for N from 1 to 40 and sums the ints; for example,
    /// "_MedallionCount" reads "Level_1_MedallionCount" first.
    /// </summary>
    public static int GetData(string data)
    {
        int _total = 0;
        int _count = 0;
        for (int i = 1; i < 41; i++)
        {
            _count = PlayerPrefs.GetInt("Level_" + i.ToString() + data);

            _total += _count;
        }
        return _total;
    }

    /// <summary>
    /// Takes the full level prefix, such as "Level_3", not a number, and sums that level's three
    /// objective keys.
    /// </summary>
    public static int LevelStar(string levelName)
    {
        int _totalStar = 0;
        int _starCount = 0;

        for (int i = 1; i < 4; i++)
        {
            _starCount = PlayerPrefs.GetInt(levelName + "_Objective_" + i.ToString() + "_Success", 0);

            _totalStar += _starCount;
        }
        return _totalStar;
    }

    /// <summary>
    /// Both bounds are inclusive: (11, 20) reads levels 11 through 20.
    /// </summary>
    public static int WorldTotalStar(int startLevel, int endLevel)
    {
        int _totalStar = 0;
        int _starCount = 0;
        for (int i = startLevel; i < endLevel + 1; i++)
        {
            for (int j = 1; j < 4; j++)
            {
                _starCount = PlayerPrefs.GetInt("Level_" + i.ToString() + "_Objective_" + j.ToString() + "_Success", 0);

                _totalStar += _starCount;
            }
        }
        return _totalStar;
    }

    public static int TotalPerfectFinish
    {
        get { return PlayerPrefs.GetInt("TotalPerfectFinish", 0); }
    }
    void Awake()
    {
        totalDoubleJumpCountOnLevelStart = PlayerPrefs.GetInt("TotalDoubleJumpCount", 0);
        totalStopCountOnLevelStart = PlayerPrefs.GetInt("TotalStopCount", 0);
        totalRollCountOnLevelStart = PlayerPrefs.GetInt("TotalRollCount", 0);
        totalGlideTimeOnLevelStart = PlayerPrefs.GetInt("TotalGlideTime", 0);
    }
}
