/*
 * Raises OnRollingBallEnable with the activate flag the first time a Player-tagged collider enters
 * this trigger. Further entries are ignored until a character reset clears _hasTouched.
 */
using UnityEngine;

public class RollingBallOnOffTrigger : MonoBehaviour
{
    public event System.Action<bool> OnRollingBallEnable;
    
    public bool activate;
    private bool _hasTouched;

    void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }
    
    void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }
    
	void OnTriggerEnter (Collider col)
    {
        if (col.CompareTag("Player") && !_hasTouched)
        {
            _hasTouched = true;
            // With no subscribers the touch still counts, so later entries do nothing.
            if (OnRollingBallEnable != null)
            {
                OnRollingBallEnable(activate);
            }
        }
    }
    
    void Reset()
    {
        _hasTouched = false;
    }
    
}
