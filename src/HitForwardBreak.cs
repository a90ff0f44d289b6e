using UnityEngine;

/// <summary>
/// Breakable object to break by hit forward
/// </summary>
public class HitForwardBreak : BreakableObject
{
  void OnEnable()
  {
    GameManager.OnResetCharacter += Reset;
  }

  void OnDisable()
  {
    GameManager.OnResetCharacter -= Reset;
  }

  /// <summary>
  /// Breaks the effects.
  /// </summary>
  public override void BreakEffects()
  {
    boxCollider.enabled = false;
    collisionSurface.renderer.enabled = false;

    AudioManager.Instance.PlaySFX(breakSFX, SoundType.SFX, 1f, 1f, true);
  }
}
