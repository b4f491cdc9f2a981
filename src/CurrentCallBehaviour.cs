/*
 * Displays one incoming call and starts its cutscene when it is picked up. CallIn stores the data,
 * sets the caller image and shows the object. PickUp plays the stored cutscene and hides the
 * object again.
 */
using UnityEngine;

public class CurrentCallBehaviour : MonoBehaviour
{
    public UnityEngine.UI.Image     ImgCaller;

    public CallData                 Call        { get; private set; }

    public void CallIn(CallData data)
    {
        Call                        = data;
        UpdateCallElements();
        gameObject.SetActive(true);
    }

    public void PickUp()
    {
        // Uses the data from the last CallIn, so CallIn must come first.
        MainSceneHandler.Instance.PlayCutscene(Call.Cutscene, Call.CutsceneData);
        gameObject.SetActive(false);
    }

    private void UpdateCallElements()
    {
        ImgCaller.sprite = Call.CallerImage;
    }
}
