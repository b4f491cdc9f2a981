/*
 * Switches between two GameObjects to show an end screen from the action system. DoIt casts its
 * data to ACTIONN_KEY, shows the screen on SHOW and reports completion at once with no follow-up
 * actions. Start hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sc015EndScreen : MonoBehaviour, IActionParametered
{
	public enum ACTIONN_KEY
	{
		SHOW
	}

	public GameObject Root;
	public GameObject RootOff;

	public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
	{
		ACTIONN_KEY action = (ACTIONN_KEY)data;


		switch (action)
		{
			case ACTIONN_KEY.SHOW:
				Show(true);
				break;
			default:
				Debug.LogWarningFormat("Not implementd: {0}", action);
				break;
		}

		if (null != onFinish)
		{
			onFinish(null, false);
		}
	}

	public void StopAction()
	{
	}

	public void Show(bool show)
	{
		Root.SetActive(show);
		RootOff.SetActive(!show);
	}

  void Start ()
  {
    Show(false);
  }
}
