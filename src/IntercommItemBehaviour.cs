/*
 * One intercom entry: setting Communicator copies the speaker's call face and name into the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntercommItemBehaviour : MonoBehaviour
{
  public Image CommunicatorSprite;
  public Text CommunicatorName;
  
  private SpeakerConfig communicator;
  public SpeakerConfig Communicator
  {
    get
    {
      return communicator;
    }
    private set
    {
      communicator = value;
      // A null speaker, which FindFace can return, leaves the template's sprite and name
      // untouched.
      if (communicator != null)
      {
        CommunicatorSprite.sprite = communicator.CallFace;
        CommunicatorName.text = communicator.Name;
      }
    }
  }

  public void Init(SpeakerConfig communicator)
  {
    Communicator = communicator;
  }
}
