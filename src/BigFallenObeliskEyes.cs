/*
 * Shows the eyes mesh when the FreeRotation on this object reports the player entering, and hides
 * it 0.2 seconds after a character reset. Awake starts the eyes hidden, and the OnEnable/OnDisable
 * pair keeps both event subscriptions in step with the component's enabled state.
 */
using UnityEngine;
using System.Collections;

public class BigFallenObeliskEyes : MonoBehaviour
{
    public GameObject eyes;
    
    private FreeRotation _freeRotation;
    private MeshRenderer _eyesRenderer;

    void Awake()
    {
        _freeRotation = gameObject.GetComponent<FreeRotation>();
        _eyesRenderer = eyes.GetComponent<MeshRenderer>();
        _eyesRenderer.enabled = false;
    }
    
    void OnEnable()
    {
        _freeRotation.OnPlayerEnter += PlayerEnter;
        GameManager.OnResetCharacter += Reset;
    }
    
    void OnDisable()
    {
        _freeRotation.OnPlayerEnter -= PlayerEnter;
        GameManager.OnResetCharacter -= Reset;
    }
    
    private void PlayerEnter()
    {
        _eyesRenderer.enabled = true;
    }
    
    private void Reset()
    {
        StartCoroutine("DisableEyesRenderer");
    }
    
    private IEnumerator DisableEyesRenderer()
    {
        // If the player enters again during this wait, the eyes are still hidden when it ends.
        yield return new WaitForSeconds(0.2f);
        _eyesRenderer.enabled = false;
    }
}
