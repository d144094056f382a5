/*
 * Plays an animal's idle animation and, after a random delay of 2 to 20 seconds, one life
 * animation before going back to idle. On start it can also give a child object a random texture
 * from AlternateTexture.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class IntroAnimal : MonoBehaviour
{
    // Life anim
    private string lifeAnim = string.Empty, idleAnim = string.Empty;
    private float _nextLifeAnim;
    private bool _playinLifeAnim;

    #region Public fields

    public Texture[] AlternateTexture;
    public GameObject ChildWithTextureToChange;

    #endregion Public fields

    #region Unity

    private void Start()
    {
        _setNextDelay();

        // Finds the clips whose names contain "_life" and "_idle"; when several match, the last
        // one listed wins.
        foreach (AnimationState anim in animation)
        {
            if (anim.name.Contains("_life"))
                lifeAnim = anim.name;

            if (anim.name.Contains("_idle"))
                idleAnim = anim.name;
        }

        if (ChildWithTextureToChange != null)
            ChildWithTextureToChange.renderer.material.mainTexture = AlternateTexture[Random.Range(0, AlternateTexture.Length)];
    }

    private void Update()
    {
        _nextLifeAnim -= Time.deltaTime;

        if (!_playinLifeAnim && _nextLifeAnim < 0)
        {
            animation.CrossFade(lifeAnim);
            _playinLifeAnim = true;
        }

        // Once the life clip stops playing, idle resumes and a new delay is drawn. The else branch
        // restarts idle whenever nothing is playing.
        if (_playinLifeAnim && !animation.isPlaying)
        {
            animation.CrossFade(idleAnim);
            _setNextDelay();
            _playinLifeAnim = false;
        }
        else if (!animation.isPlaying)
            animation.CrossFade(idleAnim);
    }

    #endregion Unity

    private void _setNextDelay()
    {
        // This is the float overload, so the delay can be any value from 2 to 20 seconds.
        _nextLifeAnim = Random.Range(2, 20.0f);
    }
}
