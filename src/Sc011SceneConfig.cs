/*
 * Inspector references for the Sc011 scene: its main character and Jeremy's portrait.
 */
using UnityEngine;

public class Sc011SceneConfig : SceneConfig
{
    public Sc011MainCharacterBehaviour MainCharacter;

    // Images
    public Sprite PictureJeremy;

}
