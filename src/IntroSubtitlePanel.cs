/*
 * Shows an intro caption panel with its Bring In Back transition, waits a fixed time in a
 * coroutine, then plays Dismiss Back; subclasses trigger it from intro animation events.
 */
using System.Collections;
using UnityEngine;

public class IntroSubtitlePanel : MonoBehaviour
    {
        private UIPanel _panel;
        /// <summary>
        /// Seconds the caption stays up before its dismiss transition starts.
        /// </summary>
        private float _duration = 4.2f;

        private void Awake()
        {
            _panel = GetComponent<UIPanel>();
        }

        public void StartPanelTransition()
        {
            // Relies on Awake having cached the panel before any event can call this.
            _panel.StartTransition("Bring In Back");
            StartCoroutine("DismissBackPanel");
        }

        private IEnumerator DismissBackPanel()
        {
            // wait
            yield return new WaitForSeconds(_duration);
            _panel.StartTransition("Dismiss Back");
        }
    }
