/*
 * Base for components that build cutscenes by key. GetCutscene wraps the subclass's BuildCutscene
 * and never returns null: in place of a missing cutscene it returns an empty, stoppable one with
 * no actions and logs a warning. A Cutscene holds its key, its ordered action list and whether it
 * can be stopped.
 */
using System.Collections.Generic;

using UnityEngine;

public abstract class CutsceneBehaviour : MonoBehaviour
{
  public Cutscene GetCutscene(string key, object data = null)
  {
    var theCutscene = BuildCutscene(key, data);
    if (theCutscene == null)
    {
      theCutscene = new Cutscene(string.Empty);
      Debug.LogWarningFormat("CutsceneNode not found: {0}", key);
    }
    return theCutscene;
  }

  protected abstract Cutscene BuildCutscene(string key, object data = null);
}

public class Cutscene
{
  /// <summary>
  /// The given actions are copied into a new list, so Actions is never null, even when no actions
  /// are passed.
  /// </summary>
  public Cutscene(string key, IEnumerable<ActionParametered> actions = null, bool stoppable = true)
  {
    Actions = new List<ActionParametered>();
    Key = key;
    Stoppable = stoppable;
    if (actions != null)
    {
      Actions.AddRange(actions);
    }
  }

  public Cutscene(string key, bool stoppable) : this(key, null, stoppable)
  {
  }

  public string Key { get; private set; }

  public List<ActionParametered> Actions { get; private set; }

  public bool Stoppable;
}
