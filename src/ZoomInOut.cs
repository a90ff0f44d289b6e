/*
 * When an object tagged Player enters, raises OnZoomToDefault if toDefault is set, and otherwise
 * OnZoomInOut with newZDistance. The event is skipped when it has no subscribers.
 */
using UnityEngine;

/// <summary>
/// Zoom in out.
/// </summary>
public class ZoomInOut : MonoBehaviour
{
  public bool toDefault;
  public float newZDistance;

  public static event System.Action<float> OnZoomInOut;
  public static event System.Action OnZoomToDefault;

  private void OnTriggerEnter(Collider col)
  {
    if(col.CompareTag("Player"))
    {
      if(toDefault)
      {
        if (OnZoomToDefault != null)
        {
          OnZoomToDefault();
        }
      }
      else 
      {
        if (OnZoomInOut != null)
        {
          OnZoomInOut(newZDistance);
        }
      }
    }
  }
}
