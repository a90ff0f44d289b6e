/*
 * Configures a ground piece at Awake from three flags. It removes its "_Collider" or "_Blocker"
 * child, or turns the kept collider into a trigger, and it applies that trigger state again
 * whenever the character is reset. When the ground is not hidden at start, the component removes
 * itself, so it stays subscribed only in the hidden case.
 */
using UnityEngine;

public class GroundColliderState : MonoBehaviour
{
    #region UnityMethods 
    public bool hideGroundAtStart, hideGroundCollider, hideBlocker;

    private void Awake()
    {
        if (hideGroundCollider)
        {
            Transform _collider = transform.FindChild("_Collider");
            if (_collider)
            {
                Destroy(_collider.gameObject);
            }
        }
        if (hideBlocker)
        {
            Transform _blocker = transform.FindChild("_Blocker");
            if (_blocker)
            {
                Destroy(_blocker.gameObject);
            }
        }
        // Applies only when the collider was kept; GroundCollider returns null once
        // hideGroundCollider is set.
        if (!hideGroundCollider && hideGroundAtStart)
        {
            Collider _collider = GroundCollider();
            _collider.isTrigger = true;
        }
        if (!hideGroundAtStart)
        {
            Destroy(this);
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
    private void Reset()
    {
        if (!hideGroundCollider && hideGroundAtStart)
        {
            Collider _collider = GroundCollider();
            _collider.isTrigger = true;
        }
    }
    #endregion

    #region PrivateMethods
    /// <summary>
    /// Looks up the child on each call and returns the first Collider on it or its children.
    /// </summary>
    private Collider GroundCollider()
    {
        Transform _collider = transform.FindChild("_Collider");
        Collider _result;
        if (_collider && !hideGroundCollider)
        {
            _result = _collider.GetComponentInChildren<Collider>();
        }
        else
        {
            _result = null;
        }
        return _result;
    }
    #endregion
}
