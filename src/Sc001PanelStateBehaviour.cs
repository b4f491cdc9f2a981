/*
 * Shows the OK or the KO object to match the panel state, and starts cutscene CUTSCENE_001_009
 * whenever the state is set to OK.
 */
using UnityEngine;

public class Sc001PanelStateBehaviour : MonoBehaviour
{
    public enum PanelState
    {
        UNKNOWN,
        WRONG,
        OK
    }

    private PanelState state;

    public PanelState State
    {
        get
        {
            return state;
        }

        set
        {
            this.state = value;

            // With UNKNOWN both flags stay false, so both objects are hidden. WRONG shows only
            // ObjKo and OK shows only ObjOk.
            bool onOk = false; 
            bool onKo = false;
            if (PanelState.UNKNOWN != state)
            {
                onOk = PanelState.OK == state;
                onKo = PanelState.WRONG == state;
            }

            ObjOk.SetActive(onOk);
            ObjKo.SetActive(onKo);

            // This runs on every assignment of OK, including a repeat of the same value, so each
            // one starts the cutscene again.
            if (state == PanelState.OK)
            {
                MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_009);
            }
        }
    }

    public GameObject ObjOk;
    public GameObject ObjKo;

    void OnEnable()
    {
        // Each time the object is enabled, the state goes back to UNKNOWN and both markers are
        // hidden.
        State = PanelState.UNKNOWN;
    }
}
