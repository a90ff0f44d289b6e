/*
 * Arms a trap. The first player entry raises the instance event OnPlayerEnter and, if
 * useVisualTrigger is set, sinks each child of trapStarterMesh. Awake records the children's world
 * positions so that GameManager's reset can put them back and re-arm the trigger.
 */
using UnityEngine;
using System.Collections;

public class TrapStarter : MonoBehaviour {

    public event System.Action OnPlayerEnter;

    public Transform trapStarterMesh;
    public bool useVisualTrigger = true;

    private float _moveDownRange = 0.4f;
    private bool _hasTouched;

    private Vector3[] _meshStartPosition;
    private Transform[] _sortedTransform;

    private void Awake()
    {
        if (useVisualTrigger)
        {           
            // Positions are stored in the order GetChildsByName returns, and Reset restores them
            // by the same index.
            _sortedTransform = trapStarterMesh.GetChildsByName();
            _meshStartPosition = new Vector3[_sortedTransform.Length];
            for (int i = 0; i < trapStarterMesh.childCount; i++)
            {
                _meshStartPosition[i] = _sortedTransform[i].position;              
            }
        }        
    }

    private void OnEnable()
    {        
        GameManager.OnResetCharacter += Reset;        
    }

    private void OnDisable()
    {       
        GameManager.OnResetCharacter -= Reset;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (!_hasTouched)
            {
                _hasTouched = true;
                if (OnPlayerEnter != null)
                {
                    OnPlayerEnter();
                }
                if (useVisualTrigger)
                {
                    PlayerEnter();
                }               
            }
        }
    }

    private void PlayerEnter()
    {       
        // Iterating a Transform yields its direct children.
        foreach (Transform t in trapStarterMesh)
        {
            StartCoroutine(MoveDown(t));
        }      
    }

    private IEnumerator MoveDown(Transform meshTransform)
    {
        float _t = 0f;
        float _speed = 4f;
        Vector3 _movePosition;

        _movePosition = meshTransform.localPosition;
        // _t grows by 4 × deltaTime until it reaches 0.4, which takes about 0.1 seconds. Local y
        // is set to -_t, not offset from the child's starting y, so each child ends near y = -0.4.
        while (_t < _moveDownRange)
        {
            _t += Time.deltaTime * _speed;
            _movePosition.y = -(_t);          
            meshTransform.localPosition = _movePosition;
            yield return null;
        }    
    }

    private void Reset()
    {
        if (useVisualTrigger)
        {
            for (int i = 0; i < trapStarterMesh.childCount; i++)
            {
                _sortedTransform[i].position = _meshStartPosition[i];
            }
        }
        
        // Re-arms the trigger so the next attempt raises OnPlayerEnter again.
        _hasTouched = false;
    }
}
