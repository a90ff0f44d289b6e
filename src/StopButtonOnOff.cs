/*
 * Removes this stop-button object in levels whose GameManager levelId is below 4.
 */
using UnityEngine;

public class StopButtonOnOff : MonoBehaviour
{
    void Awake()
    {
        if(UnitySingleton<GameManager>.Instance.levelId<4)
        Destroy(gameObject);
    }

}
