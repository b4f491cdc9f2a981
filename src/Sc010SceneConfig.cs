/*
 * References set in the Inspector for the Sc010 scene's behaviours, two portrait sprites and the
 * interview game.
 */
using UnityEngine;

public class Sc010SceneConfig : SceneConfig
{
    public Sc010MainCharacterBehaviour MainCharacter;
    public Sc010DoorBehaviour Door01;
    public Sc010SignBehaviour Sign;
    public Sc010PaperBehaviour Paper;
    public Sc010OldManBehaviour OldmanBehaviour;
    public Sc010FalseWall FalsWall;

    public Sprite PictureJeremy;
    public Sprite PictureDoctor;
    public Sc010Game1 Game1;
}
