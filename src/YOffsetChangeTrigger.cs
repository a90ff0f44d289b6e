/*
 * When an object tagged Player enters, raises OnYOffsetToDefault if toDefault is set, and
 * otherwise OnChangeYOffset with newYOffset. The event is skipped when it has no subscribers.
 */
using UnityEngine;

/// <summary>
/// Y offset change trigger.
/// </summary>
public class YOffsetChangeTrigger : MonoBehaviour
{
  public bool toDefault;
  public float newYOffset;

  public static event System.Action<float> OnChangeYOffset;
  public static event System.Action OnYOffsetToDefault;

  private void OnTriggerEnter(Collider col)
  {
    if(col.CompareTag("Player"))
    {
      if(toDefault)
      {
        if(OnYOffsetToDefault != null)
        {
          OnYOffsetToDefault();
        }
      }
      else 
      {
        if(OnChangeYOffset != null)
        {
          OnChangeYOffset(newYOffset);
        }
      }
    }
  }
}
