/*
 * Describes a change in an achievement's state. The two factories build a Done or an Undone record
 * for an achievement number, with the scene number defaulting to 0 when none is given; Done and
 * Undone are the only states.
 */
using UnityEngine;

public class AchievementEventData
{
  public AchievementEventData()
  {
  }

  public static AchievementEventData NewDataDone(
    int achievemnt,
    int scene = 0)
  {
    return new AchievementEventData
    {
      Type = AchievementEventDataType.Done,
      Scene = scene,
      Achievement = achievemnt
    };
  }

  public static AchievementEventData NewDataUndone(
    int achievemnt,
    int scene = 0)
  {
    return new AchievementEventData
    {
      Type = AchievementEventDataType.Undone,
      Scene = scene,
      Achievement = achievemnt
    };
  }
  public enum AchievementEventDataType
  {
    Done, Undone
  }

  public AchievementEventDataType Type { get; set; }

  public int Scene { get; set; }

  public int Achievement { get; set; }
}
