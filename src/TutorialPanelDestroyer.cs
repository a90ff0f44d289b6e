/*
 * Destroys the object it is attached to on its first Start; TutorialPanelDisabler adds it to a
 * root object.
 */
using UnityEngine;

public class TutorialPanelDestroyer : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject);
    }
}
