/*
 * The book on the reception desk: a click plays cutscene 001_004, whose book step calls DoIt. If
 * the receptionist is glitching, the book detail popup shows and the step ends at once. Otherwise
 * Jeremy says a line in the chat, and the step ends on the next scene event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Sc014BookBehaviour : MonoBehaviour, ISceneEventHandler, IActionParametered, IPointerClickHandler
{
    public Sc014BookDetailBehaviour BookDetail;

    public void OnPointerClick(PointerEventData eventData)
    {
        MainSceneHandler.Instance.PlayCutscene(Sc014CutScenes.CUTSCENE_001_004, null);
    }

    private Action<IEnumerable<ActionParametered>, bool> onFinish;
    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        Sc014SceneConfig sceneConfig = (Sc014SceneConfig)MainSceneHandler.Instance.SceneConfig;
        bool focusToReceptionist = false;
        if (sceneConfig.Receptionist.IsGlitching)
        {
            this.BookDetail.Show();
        }else
        {
            focusToReceptionist = true;
            MainSceneHandler.Instance.Chat.Show(new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy, null, false, false, true));
            MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_053", false, ChatTextData.ChatTextHAligh.LEFT));
        }
        if (focusToReceptionist)
        {
            MainSceneHandler.Instance.AddEventHandler(this);
            this.onFinish = onFinish;
        }else if(onFinish != null)
        {
            onFinish(null, false);
        }
    }

    public void StopAction()
    {
    }

    /// <summary>
    /// Reacts to any event key. It unregisters first so it fires only once, and it assumes DoIt
    /// stored a callback.
    /// </summary>
    public void HandleEvent(SceneEvent sceneEvent)
    {
        MainSceneHandler.Instance.RemoveEventHandler(this);
        this.onFinish(null, false);
    }
}
