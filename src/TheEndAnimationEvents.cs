/*
 * Turns calls to these private methods, which nothing in this code calls, into static events; they
 * are reached by name, as Unity animation events do, and each raise is skipped when no listener
 * exists.
 */
using System;
using UnityEngine;

public class TheEndAnimationEvents : MonoBehaviour
{
    public static event Action OnEndOfGame;
    public static event Action OnBringInPanel; 
    public static event Action OnDestroyFX; 

    private void BringInBack()
    {
        if (OnBringInPanel != null) OnBringInPanel();
    }

    private void LoadMainMenu()
    {
        if (OnEndOfGame != null) OnEndOfGame();
    }

    private void DestroyFX()
    {
        if (OnDestroyFX != null) OnDestroyFX();
    }
}
