/*
 * Builds the six mailing-scene cutscenes on demand. Awake maps each key to a builder method.
 * BuildCutscene looks up the requested key, passes the caller's data object through, and returns
 * null for an unknown key. The Door01, Robot and Board accessors re-read the current scene config
 * on every call, so a builder always gets the loaded scene's objects; the cast throws
 * InvalidCastException if the config is not a Sc012SceneConfig. The door plays 001. The robot
 * plays 002 on a click with nothing stored, 003 or 004 after a wrong delivery, 005 after a right
 * one and 006 to hand a package over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sc012CutScenes : CutsceneBehaviour {

	public const string CUTSCENE001 = "csc_012_001";
	public const string CUTSCENE002 = "csc_012_002";
	public const string CUTSCENE003 = "csc_012_003";
	public const string CUTSCENE004 = "csc_012_004";
	public const string CUTSCENE005 = "csc_012_005";
	public const string CUTSCENE006 = "csc_012_006";
	private delegate Cutscene BuildScene(object data = null);
	/// <summary>
	/// The dictionary is keyed by object, yet string keys still match by content, because the
	/// default comparer uses string's own Equals and GetHashCode.
	/// </summary>
	private Dictionary<object, BuildScene> cutscenesBuilders;

	override protected Cutscene BuildCutscene(string key, object data = null){
		return cutscenesBuilders.ContainsKey(key)? cutscenesBuilders[key](data) : null;
	}

    private Sc012Door01Behaviour Door01 { get { return ((Sc012SceneConfig)MainSceneHandler.Instance.SceneConfig).Door01; } }

    private Sc012RobotBehaviour Robot { get { return ((Sc012SceneConfig)MainSceneHandler.Instance.SceneConfig).Robot; } }


    private Sc012BoardBehaviour Board { get { return ((Sc012SceneConfig)MainSceneHandler.Instance.SceneConfig).Board; } }

    void Awake () {
		cutscenesBuilders = new Dictionary<object, BuildScene> {
			{ CUTSCENE001, GetCutscene001 },
			{ CUTSCENE002, GetCutscene002 },
			{ CUTSCENE003, GetCutscene003 },
			{ CUTSCENE004, GetCutscene004 },
			{ CUTSCENE005, GetCutscene005 },
			{ CUTSCENE006, GetCutscene006 },
		};
	}

    /// <summary>
    /// Walks the scene mover to the door, then targets the door itself with null data; the door's
    /// DoIt loads NextLevel.
    /// </summary>
    private Cutscene GetCutscene001(object data = null){
		return new Cutscene(Sc012CutScenes.CUTSCENE001, new ActionParametered[] {
			new ActionParametered(Door01, MainSceneHandler.Instance.SceneConfig.Mover, Door01),
			new ActionParametered(Door01, Door01, null)
		}, true);
    }

    private Cutscene GetCutscene002(object data = null){
        return new Cutscene(Sc012CutScenes.CUTSCENE002, new ActionParametered[] {
                new ActionParametered(Robot, MainSceneHandler.Instance.SceneConfig.Mover, Robot),
                new ActionParametered(Robot, Robot, Sc012RobotBehaviour.ACTION_KEYS.Show)
        }, true);
    }

    private Cutscene GetCutscene003(object data = null)
    {
        return new Cutscene(Sc012CutScenes.CUTSCENE003, new ActionParametered[] {
                new ActionParametered(this, Robot, Sc012RobotBehaviour.ACTION_KEYS.Hide),
                new ActionParametered(this, Robot, Sc012RobotBehaviour.ACTION_KEYS.Hide),
                new ActionParametered(this, Robot, Sc012RobotBehaviour.ACTION_KEYS.KO)
        }, true);
    }

    /// <summary>
    /// Turns the remaining tries into a fraction for the reputation bar. With MaxFails 2 and Fails
    /// 1 this is (2 - 1) / 2 = 0.5; the math is done in float, so it is not truncated to 0.
    /// </summary>
    private Cutscene GetCutscene004(object data = null){
        float maxFails = Robot.MaxFails;
        float fails = Robot.Fails;
        float progress = (maxFails - fails) / maxFails;
        return new Cutscene(Sc012CutScenes.CUTSCENE004, new ActionParametered[] { Robot.Reputation.SetProgressAction(progress) }, true);
    }

    /// <summary>
    /// Expects data to be a boxed float, which the robot passes after a right delivery. Only a
    /// progress of 1 or more adds the hide and serve steps; otherwise the cutscene has no actions.
    /// </summary>
    private Cutscene GetCutscene005(object data = null){
        ICollection<ActionParametered> actionsParametered = new LinkedList<ActionParametered>();
        float progress = (float)data;
        if(1f <= progress){
            actionsParametered.Add(new ActionParametered(this, Robot, Sc012RobotBehaviour.ACTION_KEYS.Hide));
            actionsParametered.Add(new ActionParametered(this, Robot, Sc012RobotBehaviour.ACTION_KEYS.Serve));
        }
        return new Cutscene(Sc012CutScenes.CUTSCENE005, actionsParametered, true);
    }

    /// <summary>
    /// Expects data to be a boxed int package id, taken from the robot's last delivery. It asks the
    /// board for that package's item before the robot gives it and Persistent adds it.
    /// </summary>
    private Cutscene GetCutscene006(object data = null){
        int packageId = (int)data;
        BabelConsts.ITEM item = Board.GetPackageItem(packageId);
        return new Cutscene(Sc012CutScenes.CUTSCENE006, new ActionParametered[] {
                new ActionParametered(Robot, Robot, Sc012RobotBehaviour.ACTION_KEYS.GiveItem),
                new ActionParametered(MainSceneHandler.Instance.Persistent, MainSceneHandler.Instance.Persistent,new PersistentParameters(PersistentParameters.PersistentAction.AddAndWait, item))
        }, true);
    }
}
