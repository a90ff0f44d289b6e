/*
 * When an object tagged Player enters, raises OnXOffsetToDefault if toDefault is set, and
 * otherwise OnChangeXOffset with newXOffset. The event is skipped when it has no subscribers.
 */
using UnityEngine;

/// <summary>
/// X offset change trigger.
/// </summary>
public class XOffsetChangeTrigger : MonoBehaviour
{
  public bool toDefault;
  public float newXOffset;

  public static event System.Action<float> OnChangeXOffset;
  public static event System.Action OnXOffsetToDefault;

  private void OnTriggerEnter(Collider col)
  {
    if(col.CompareTag("Player"))
    {
      if(toDefault)
      {
        if(OnXOffsetToDefault != null)
        {
          OnXOffsetToDefault();
        }
      }
      else 
      {
        if(OnChangeXOffset != null)
        {
          OnChangeXOffset(newXOffset);
        }
      }
    }
  }
}
