/*
 * Scene-wide configuration singleton holding item and speaker data set in the inspector. Awake
 * records the instance and indexes the Items and Faces lists into dictionaries; when two entries
 * share an id or character, the later one wins. The indexer and FindFace read those dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConfig : MonoBehaviour
{
  public string SL;
  public string TL;

  public static GameConfig Instance
  {
    get
    {
      if (null == instance)
      {
        instance = FindObjectOfType<GameConfig>();
      }
      // When the scene has no instance, a new GameObject gets the component. Unity runs Awake as
      // the component is added, which sets instance before the return.
      if (null == instance)
      {
        var t = typeof(GameConfig);
        new GameObject(t.Name, t);
      }
      return instance;
    }
  }

  public GameItem this[BabelConsts.ITEM id]
  {
    get
    {
      GameItem item = null;
      if (items.ContainsKey(id))
      {
        item = items[id];
      }
      else
      {
        // An unknown id gets a fresh GameItem holding only that id. It isn't stored, so each call
        // returns a new object.
        item = new GameItem { Id = id };
      }
      return item;
    }
  }

  public SpeakerConfig FindFace(BabelConsts.CHARACTERS character)
  {
    // Returns null when no face is configured for the character.
    SpeakerConfig face = null;
    CharacterToFace.TryGetValue(character, out face);
    return face;
  }

  private void Awake()
  {
    instance = this;
    foreach (var item in Items)
    {
      items[item.Id] = item;
    }
    foreach (var face in Faces)
    {
      CharacterToFace[face.Character] = face;
    }
  }

  private static GameConfig instance;

  private Dictionary<BabelConsts.CHARACTERS, SpeakerConfig> CharacterToFace = new Dictionary<BabelConsts.CHARACTERS, SpeakerConfig>();

  private Dictionary<BabelConsts.ITEM, GameItem> items = new Dictionary<BabelConsts.ITEM, GameItem>();

  public Sprite IdCar;

  public Sprite ImageClipClue;

  public Sprite ImagePaperDrawer01;

  public Sprite ImageCluePackages;

  public string PuzzleWetEnvelopeLevel;

  public List<SpeakerConfig> Faces;

  public List<GameItem> Items;
}

/// <summary>
/// Serializable, so the Faces list can be edited in the inspector.
/// </summary>
[System.Serializable]
public class SpeakerConfig
{
  public BabelConsts.CHARACTERS Character;
  public ChatSpeakerFaceBehaviour Face;
  public Sprite CallFace;
  public string Name;
}
