/*
 * Tells the swinging rope, by id, which rope part the player touched, and does so once per
 * attempt; a character reset allows the next touch. It also records the last rope part's position
 * at Start.
 */
using UnityEngine;

public class RopePartTrigger : MonoBehaviour
{
    #region PublicVariables
    public int id;
    public Transform lastRopePart;
    public SwingingRope swingingRope;
    public Vector3 lastRopePartDefaultPos;
    #endregion

    #region PrivateVariables
    private bool _hasTouched;
    #endregion

    #region UnityMethods
    private void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }
    private void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }
    void Start()
    {
        lastRopePartDefaultPos = lastRopePart.position;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            // Later touches before a reset are ignored, so EnterThePlayer runs once per attempt.
            if (!_hasTouched)
            {
                _hasTouched = true;
                swingingRope.EnterThePlayer(true, id);
            }
        }
    }

    void Reset()
    {
        _hasTouched = false;
    } 
    #endregion
}
