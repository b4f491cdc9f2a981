/*
 * Holds the inspector references that Sc004CutScenes reads and starts the first incoming call from
 * Start. When the game-wide achievement GET_FIRST_CALL is done and CALL_FIRST_IS_DONE is not, it
 * raises EVENT_CALL_IN carrying Onega's call face and cutscene 006. That cutscene's last step
 * passes CALL_FIRST_IS_DONE back to this config.
 */
using static BabelConsts;
using UnityEngine;

public class Sc004SceneConfig : SceneConfig
{
    #region Inspector properties
    public Sc004MainCharacterBehaviour MainCharacter;
    public Sc004FlorenceBehaviour Florence;
    public Sc004Drawer01Behaviour Drawer01;
    public Sc004Drawer02Behaviour Drawer02;
    public Sc004DrawerBackBehaviour DrawerBack;
    public Sc004TrashBehaviour TrashCan;
    public Sc004DoorLeftBehaviour DoorLeft;
    #endregion

    private bool FirstCallDone
    {
        get
        {
            // Game-wide check through AchievementIsDone, unlike the scene-scoped
            // SceneAchievementIsDone used by the drawers.
            return (MainSceneHandler.Instance.AchievementIsDone((int)ACHIEVEMENTS.CALL_FIRST_IS_DONE));
        }
    }

    private bool ShouldReceiveFirstCall
    {
        get
        {
            return (MainSceneHandler.Instance.AchievementIsDone((int)ACHIEVEMENTS.GET_FIRST_CALL));
        }
    }

    private void Start()
    {
        if (!FirstCallDone && ShouldReceiveFirstCall)
        {
            MainSceneHandler.Instance.RaiseEvent(
                new SceneEvent(EVENT_CALL_IN, new CallData()
                {
                    CallerImage = GameConfig.Instance.FindFace(CHARACTERS.Onega).CallFace,
                    Cutscene = Sc004CutScenes.CUTSCENE006
                }, null)
            );
        }
    }
}
