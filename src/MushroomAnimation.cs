/*
 * Plays the "JumpAnimation" clip on the assigned Animation two frames after PlayMushroomAnimation
 * is called; each call starts its own wait.
 */
using UnityEngine;
using System.Collections;

public class MushroomAnimation : MonoBehaviour 
{
    #region Publicvariables
    public Animation _mushroomAnimation;
    #endregion

    #region ScriptMethods
    public void PlayMushroomAnimation()
    {
        StartCoroutine("WaitAndPlay");
    }
    IEnumerator WaitAndPlay()
    {
        for (int i = 0; i < 2; i++)
        {
            yield return null;
        }
        _mushroomAnimation.Play("JumpAnimation");
    }
    #endregion
}
