/*
 * Checks the drop log: with the clip owned, one drop lands on a collider-backed SIGN_DOOR2 item at
 * x = 3 and one on empty space, and each logs the dropped item with its target or "none".
 */
using UnityEngine;
using Xunit;

public class J18DropTests : GameTest
{
    [Fact]
    public void EachDropIsLoggedWithWhatItFellOn()
    {
        Load("scene003", () =>
        {
            SceneKit.Scene<Sc003SceneConfig>(3, null, typeof(Sc003CutScenes));
            SceneKit.Add<Sc003TestDrop>("TestDrop");
            var sign = SceneKit.Add<GameItemBehaviour>("Sign");
            sign.Item = BabelConsts.ITEM.SIGN_DOOR2;
            sign.gameObject.AddComponent<BoxCollider2D>();
            sign.transform.position = new Vector3(3, 0, 0);
        });
        Handler.Persistent.Add(BabelConsts.ITEM.CLIP);
        Frames();

        DropItem(BabelConsts.ITEM.CLIP, new Vector3(3, 0, 0));
        DropItem(BabelConsts.ITEM.CLIP, new Vector3(-3, 2, 0));

        Assert.Contains("CLIP --> SIGN_DOOR2", Logs);
        Assert.Contains("CLIP --> none", Logs);
    }
}
