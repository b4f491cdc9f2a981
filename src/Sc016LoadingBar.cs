/*
 * Fills an image from the loader's Progress, refreshing at Start and then every UpdateFrequency
 * seconds instead of every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sc016LoadingBar : MonoBehaviour
{
    public Sc016Loader Loader;
    public Image ImgBar;
    public float UpdateFrequency = 0.1f;

    private float _updateCountdown;

	void Start ()
    {
        UpdateBar();
	}
	
	void Update ()
    {
	    _updateCountdown -= Time.deltaTime;
        if (0 >= _updateCountdown)
        {
            UpdateBar();
        }
	}

    void UpdateBar()
    {
        ImgBar.fillAmount = Loader.Progress;
        _updateCountdown = UpdateFrequency;
    }
}
