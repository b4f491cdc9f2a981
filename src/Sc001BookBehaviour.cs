using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

public class Sc001BookBehaviour : MonoBehaviour
    , IPointerClickHandler
    , ISceneEventHandler
    , IActionParametered
{
    public Sc001BookDetailBehaviour bookDetail;

    /// <summary>
    /// Kept from DoIt until HandleEvent runs; a second waiting DoIt before then overwrites it.
    /// </summary>
    private Action<IEnumerable<ActionParametered>, bool> onFinish;


    // Unity Events

    public void OnPointerClick(PointerEventData eventData) {
        MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_004);
    }

    // IActionParametered implementation

    public void DoIt(object sender, object data, System.Action<IEnumerable<ActionParametered>, bool> onFinish) {
        var sceneConfig = (Sc001SceneConfig)MainSceneHandler.Instance.SceneConfig;

        bool must_wait = false;
        if (sceneConfig.Receptionist.IsGlitching) {
            this.bookDetail.Show();
        } else {
            // The chat path finishes later, on the next scene event.
            must_wait = true;
            MainSceneHandler.Instance.Chat.Show(new ChatFrameShowParameters(BabelConsts.CHARACTERS.Jeremy));
            MainSceneHandler.Instance.Chat.Say(ChatTextData.NewAsSourceLanguage("01_REC_053", false));
        }

        if (must_wait) {
            MainSceneHandler.Instance.AddEventHandler(this);
            this.onFinish = onFinish;
        } else if (null != onFinish) {
            onFinish(null, false);
        }
    }

    public void StopAction() {
    }

    // ISceneEventHandler implementation

    public void HandleEvent(SceneEvent sceneEvent) {
        // Removing first means only the first event after registration finishes the action.
        MainSceneHandler.Instance.RemoveEventHandler(this);
        if (null != this.onFinish) {
            this.onFinish(null, false);
        }
    }
}
