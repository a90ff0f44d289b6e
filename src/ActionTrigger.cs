/*
 * Pushes a group of objects away along Z or Y when the scene loads. When the player enters this
 * trigger while activation is armed, it slides each object back along an animation curve with a
 * per-object delay, then lowers or hides the trigger object. Awake reads the objects from a child
 * named "_ObjectToAnimate" of this object's parent and stores their start positions. Reset runs on
 * GameManager.OnResetCharacter while the component is enabled; it restores the pushed-away layout
 * and the trigger, and disarms activation.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Action trigger.
/// </summary>
public class ActionTrigger : MonoBehaviour
{
  public enum MoveDirection { Z, Y }

  public MoveDirection moveDirection;
  public float range;
  public bool reverse;
  /// <summary>
  /// MoveUp runs for 1/speed seconds and samples the curve over 0 to 1 in that time; speed 2 gives
  /// 0.5 s.
  /// </summary>
  public float speed;
  public AnimationCurve animationCurve;
  /// <summary>
  /// Object i waits i * timeOffset seconds before moving; with 0.1, the object at index 3 starts
  /// after 0.3 s.
  /// </summary>
  public float timeOffset;
  public GameObject triggerObject;
  public bool moveTriggerDown;
  public float triggerMoveDownRange;
  public bool createParticle = true;
  public ParticleSystem particleFX;

  private bool _canHitDownBreak;
  private bool _hasActivated;

  private Transform[] _objectToAnimate;
  private Vector3[] _startPosition;
  private Vector3 _triggerStartPosition;
  private Vector3 _directionVector;
  private int _reverseMult;
  
  private void Awake()
  {
    GameObject tiles = transform.parent.FindChild("_ObjectToAnimate").gameObject;
    _objectToAnimate = tiles.transform.GetChildsByName();
    _startPosition = new Vector3[_objectToAnimate.Length];

    _directionVector = (moveDirection == MoveDirection.Y) ? Vector3.up : Vector3.forward;
    _reverseMult = (reverse) ? -1 : 1;

    for (int i = 0; i < _objectToAnimate.Length; i++)
    {
      _startPosition[i] = _objectToAnimate[i].localPosition;
      _objectToAnimate[i].localPosition = _startPosition[i] + _directionVector * range * _reverseMult;
    }

    _triggerStartPosition = triggerObject.transform.localPosition;
  }

  void OnEnable()
  {
    GameManager.OnResetCharacter += Reset;
  }

  void OnDisable()
  {
    GameManager.OnResetCharacter -= Reset;
  }

  private void OnTriggerEnter(Collider col)
  {
    // Activation needs both flags: _canHitDownBreak armed and _hasActivated clear; both change
    // here before the animation starts, so a second entry does nothing until Reset.
    if(col.CompareTag("Player") && _canHitDownBreak && !_hasActivated)
    {
      _canHitDownBreak = false;
      _hasActivated = true;
      ActivatePortal();
    }
  }

  /// <summary>
  /// Activates the portal.
  /// </summary>
  private void ActivatePortal()
  {
    for (int i = 0; i < _objectToAnimate.Length; i++)
    {
      StartCoroutine(MoveUp(_objectToAnimate[i], i));
    }

    StartCoroutine(MoveTriggerDown());
  }

  private IEnumerator MoveUp(Transform meshTransform, int id)
  {
    Vector3 _currentPosition = meshTransform.localPosition;
    Vector3 _finalPosition = _currentPosition;
    float _t = 0;

    yield return new WaitForSeconds(id * timeOffset);

    while (_t < 1f / speed)
    {
      _t += Time.deltaTime;
      // Subtracts from the position held when the coroutine began. With range 2, reverse off and
      // Z, an object placed at start + 2 on Z by Awake is back at start once the curve reaches 1.
      _finalPosition = _currentPosition - _directionVector * animationCurve.Evaluate(_t * speed) * range * _reverseMult;
      meshTransform.localPosition = _finalPosition;
      yield return null;
    }
  }

  private IEnumerator MoveTriggerDown()
  {
    Vector3 _currentPosition = triggerObject.transform.localPosition;
    Vector3 _finalPosition = _currentPosition - Vector3.up * triggerMoveDownRange;

    if(moveTriggerDown)
    {
      while (_currentPosition.y > _finalPosition.y)
      {
        // Lowers at 10 units per second, so a triggerMoveDownRange of 0.5 takes about 0.05 s.
        _currentPosition.y = Mathf.MoveTowards(_currentPosition.y, _finalPosition.y, Time.deltaTime * 10f);
        triggerObject.transform.localPosition = _currentPosition;
        yield return null;
      }
    }
    else
    {
      // Without the lowering move, the trigger is hidden and its collider turned off instead;
      // Reset turns both back on.
      triggerObject.renderer.enabled = false;
      triggerObject.collider.enabled = false;
    }
  }

  /// <summary>
  /// Reset this instance.
  /// </summary>
  private void Reset()
  {
    for (int i = 0; i < _objectToAnimate.Length; i++)
    {
      // Rebuilds from the positions stored in Awake rather than the current ones, so repeated
      // resets do not add up.
      _objectToAnimate[i].localPosition = _startPosition[i] + _directionVector * range * _reverseMult;
    }

    if (moveTriggerDown) 
    {
      triggerObject.transform.localPosition = _triggerStartPosition;
    }
    else
    {
      triggerObject.renderer.enabled = true;
      triggerObject.collider.enabled = true;
    }

    _canHitDownBreak = false;
    _hasActivated = false;
  }
}
