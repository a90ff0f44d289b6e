/*
 * Records at Awake whether this object's collider is a trigger, and restores that setting each
 * time the character is reset.
 */
using UnityEngine;

public class ResetInvisibleCollider : MonoBehaviour 
{
    #region PrivateVariables
    private bool _isTriggerEnable;
    #endregion

    #region UnityMethods
    void Awake()
    {
        _isTriggerEnable = collider.isTrigger;
    }

    private void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }
    private void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }
    
    private void Reset()
    {
        collider.isTrigger = _isTriggerEnable;
    }
    #endregion
}
