/*
 * Scene config for the mailing scene, exposing its door, robot and board.
 */
using UnityEngine;

public class Sc012SceneConfig : SceneConfig {

    public Sc012Door01Behaviour Door01;
    public Sc012RobotBehaviour Robot;
    public Sc012BoardBehaviour Board;
}
