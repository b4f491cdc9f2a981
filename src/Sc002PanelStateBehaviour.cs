/*
 * Colours the panel image by state and starts a cutscene when the code is accepted. The image is
 * fetched in Awake, so the setter needs Awake to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sc002PanelStateBehaviour : MonoBehaviour
{
    public enum PanelState
    {
        UNKNOWN,
        WRONG,
        OK
    }

    private PanelState state;
    private Image image;

    public PanelState State
    {
        get
        {
            return state;
        }

        set
        {
            this.state = value;

            // OK is green, WRONG is red and UNKNOWN is yellow. White is used only for a value
            // outside the enum.
            Color color = Color.white;
            switch (state)
            {
                case PanelState.OK:
                    color = Color.green;
                    break;
                case PanelState.WRONG:
                    color = Color.red;
                    break;
                case PanelState.UNKNOWN:
                    color = Color.yellow;
                    break;
            }

            this.image.color = color;

            if (state == PanelState.OK)
            {
                // This runs on every assignment of OK and starts the cutscene stored under the
                // literal key "csc_001_009".
                MainSceneHandler.Instance.PlayCutscene("csc_001_009");
            }
        }
    }

    private void Awake()
    {
        this.image = this.GetComponent<Image>();
    }
}
