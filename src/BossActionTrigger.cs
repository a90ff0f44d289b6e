/*
 * Fires once per life when the boss enters it. It sends the speed override flag with the new speed
 * and, if set, an animation change. A character reset rearms it.
 */
using UnityEngine;

public class BossActionTrigger : MonoBehaviour 
{
    public static event System.Action<bool, float> OnChangeSpeed;
    public static event System.Action OnChangeAnimation;

    public bool overrideSpeed = false;
    public bool overrideAnimation;
    public float newSpeed;

    bool _hasTouched;

    void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Boss") && !_hasTouched)
        {
            _hasTouched = true;

            if (OnChangeSpeed != null)
            {
                // Sent even when overrideSpeed is false, so listeners must decide from the flag.
                OnChangeSpeed(overrideSpeed, newSpeed);
            }

            if (overrideAnimation)
            {
                if(OnChangeAnimation != null)
                {
                    OnChangeAnimation();
                }
            }
        }
    }

    void Reset ()
    {
        _hasTouched = false;
    }
}
