/*
 * A click loads the scene named by the active scene config's NextScene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc005BtnGoBackBehaviour : MonoBehaviour, IPointerClickHandler
{
    public string NextLevel;

    public void OnPointerClick(PointerEventData eventData)
    {
        Application.LoadLevel(MainSceneHandler.Instance.SceneConfig.NextScene);
    }
}
