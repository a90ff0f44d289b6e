/*
 * At Start, finds the siblings named "Enemy_1", "Enemy_2" and so on, one for each MoveAlongPath
 * under the parent; when overrideOffset is set, it gives them start delays in pairs.
 */
using UnityEngine;

public class OverrideMultipleMoveAlongPath : MonoBehaviour 
{
    #region PublicVariables
    public bool overrideOffset;
    public float newOffset;
    #endregion
	#region UnityMethods

    void Start()
    {
        MoveAlongPath[] _moveAlongPaths = transform.parent.GetComponentsInChildren<MoveAlongPath>();
        GameObject[] _gameObject = new GameObject[_moveAlongPaths.Length];
        MoveAlongPath[] _moveAlong = new MoveAlongPath[_moveAlongPaths.Length];
        for (int i = 0; i < _moveAlongPaths.Length; i++)
        {
            _gameObject[i] = transform.parent.transform.Find("Enemy_" + (i + 1).ToString()).gameObject;
            _moveAlong[i] = _gameObject[i].GetComponentInChildren<MoveAlongPath>();
        }
        if (overrideOffset)
        {
            float _newOffset = 0;
            // Each pair shares a delay that grows by newOffset: with 0.5, enemies 1 and 2 wait 0,
            // while 3 and 4 wait 0.5.
            for (int i = 0; i < _moveAlong.Length; i += 2)
            {
                _moveAlong[i].timeOffset = _newOffset;
                if (i + 1 < _moveAlong.Length) _moveAlong[i+1].timeOffset = _newOffset;
                _newOffset += newOffset;
            }
        }
    } 
    #endregion
    

}
