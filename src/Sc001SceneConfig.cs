/*
 * Scene configuration for the reception scene. It holds the scene's actors and the text assets for
 * three mini-games, builds each game lazily on first use, and starts the chosen game when a
 * cutscene action names it. On start it plays the intro cutscene until the first-reception
 * achievement is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sc001SceneConfig : SceneConfig
{
    public enum ACTIONN_KEY
    {
        GAME1,
        GAME2,
        GAME3
    }

    public Sprite PictureClue;

    public TextAsset Game1Text;
    public TextAsset Game2Text;
    public TextAsset Game3Text;

    /// <summary>
    /// This value is read only when Game3 is first built. Changing it later does not affect the
    /// instance that already exists.
    /// </summary>
    public int Game3AllowedIncorrect = 3;

    public Sc001ReceptionistBehaviour Receptionist;
    public Sc001MainCharacterBehaviour MainCharacter;
    public Sc001GuiderBehaviour Guider;
    public Sc001BookBehaviour Book;
    public Sc001PlatformBehaviour Platform;
    public Sc001BarrierBehaviour Barrier;

    private Sc001Game001 game1;
    private Sc001Game002 game2;
    private Sc001Game003 game3;

    /// <summary>
    /// Built on first access from Game1Text, then the same instance is returned every time. Each
    /// game keeps its own state across plays.
    /// </summary>
    public Sc001Game001 Game1
    {
        get
        {
            if (game1 == null)
            {
                game1 = new Sc001Game001(Game1Text);
            }
            return game1;
        }
    }

    public Sc001Game002 Game2
    {
        get
        {
            if (game2 == null)
            {
                game2 = new Sc001Game002(Game2Text);
            }
            return game2;
        }
    }

    public Sc001Game003 Game3
    {
        get
        {
            if (game3 == null)
            {
                game3 = new Sc001Game003(Game3Text, Game3AllowedIncorrect);
            }
            return game3;
        }
    }

    protected override void DoItParametered(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        // The int in data follows the enum order: 0 is GAME1, 1 is GAME2 and 2 is GAME3. Any other
        // number starts no game.
        ACTIONN_KEY key = (ACTIONN_KEY)((int)data);

        switch (key)
        {
            case ACTIONN_KEY.GAME1:
                Game1.Play();
                break;
            case ACTIONN_KEY.GAME2:
                Game2.Play();
                break;
            case ACTIONN_KEY.GAME3:
                Game3.Play();
                break;
        }

        // Every call reports completion right after Play returns, even for an unknown key.
        if (null != onFinish)
        {
            onFinish(null, false);
        }
    }

    private void Start()
    {
        // The intro cutscene plays on each load until SC001_FIRST_RECEPTION is done.
        if (!MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.SC001_FIRST_RECEPTION))
        {
            MainSceneHandler.Instance.PlayCutscene(Sc001CutScenes.CUTSCENE_001_011);
        }
    }
}
