/*
 * Loads a named scene in the background after an optional delay, holding activation until a
 * minimum loading time and an extra countdown have passed. Update moves through three phases in
 * turn: counting down Delay, accumulating loading time, then counting ExtraTime and allowing
 * activation.
 */
using System;
using System.Collections;
using UnityEngine;

public class Sc016Loader : MonoBehaviour
{
    /// <summary>
    /// While activation is held back, Unity reports at most 0.9, so dividing by this value maps
    /// that ceiling to 1.
    /// </summary>
    public const float MaxLoadingProgress = 0.9f;
    public string Secene;
    public float Delay;
    public float MinSecondsLoading = 2;
    public float ExtraTime = 1;

    private AsyncOperation _async;
    private float _delay;
    private float _secondsLoading = 0;
    private float _extraCountDown;

    public float Progress
    {
        get
        {
            // Example: after 1 of 2 seconds with progress 0.45, timeFactor is 0.5 and realFactor
            // is 0.5*0.5 = 0.25, giving 0.375. The result reaches 1 only when both time and
            // loading are done.
            float timeFactor = _secondsLoading >= MinSecondsLoading ? 1 : _secondsLoading / MinSecondsLoading;
            float realFactor = null != _async ? _async.progress / MaxLoadingProgress : 0;
            realFactor *= timeFactor;
            return (timeFactor + realFactor)/2;
        }
    }

    // Use this for initialization
    void Start ()
    {
        _delay = Delay;
        _extraCountDown = ExtraTime;
        if (0 >= _delay)
        {
            LoadScene();    
        }
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (0 < _delay)
        {
            _delay -= Time.deltaTime;
            if (0 >= _delay)
            {
                LoadScene();
            }
        }
        else if (_secondsLoading < MinSecondsLoading)
        {
            _secondsLoading += Time.deltaTime;
            if (_secondsLoading >= MinSecondsLoading)
            {
                _extraCountDown = ExtraTime;
            }            
        }
        else if (!_async.allowSceneActivation)
        {
            _extraCountDown-= Time.deltaTime;
            if (_extraCountDown <= 0)
            {
                _async.allowSceneActivation = true;                
            }
        }
    }

    void LoadScene()
    {
        StartCoroutine(DoLoadScene());
    }

    IEnumerator DoLoadScene()
    {
        _async = Application.LoadLevelAsync(Secene);
        _async.allowSceneActivation = false;
        yield return _async;
    }
}
