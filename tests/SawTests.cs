/*
 * Tests cover the saw's timed level 1 intro, the direct HUD start on other levels, cut trees
 * falling with the sixth completing level 2, and GameOver_handle stopping the saw and failing the
 * level. Each test loads a level, builds the saw with Players.Saw, steps time with Play and checks
 * active flags, physics settings and colliders between steps.
 */
using UnityEngine;
using Xunit;
using static Host;
using static Players;

/// <summary>The saw's level 1 intro, its trees, and losing it with GameOver_handle.</summary>
public class SawTests
{
    [Fact]
    public void LevelOnePlaysTheIntroThenHandsOverToThePlayers()
    {
        LoadLevel(1);
        var saw = Saw();
        // Timeline so far: by 0.1 s p1, p2 and cam_lvl_1 show while t1 is still off; by 0.6 s t1
        // shows; by 5.6 s t1 has given way to t2.
        Play(0.1f);
        Assert.False(saw.Hud.activeSelf);
        Assert.False(saw.UI_Part.activeSelf);
        Assert.True(saw.p1.activeSelf && saw.p2.activeSelf && saw.cam_lvl_1.activeSelf);
        Assert.False(saw.t1.activeSelf);
        Play(0.5f);
        Assert.True(saw.t1.activeSelf);
        Play(5);
        Assert.False(saw.t1.activeSelf);
        Assert.True(saw.t2.activeSelf);
        // At 10.4 s the HUD is still hidden and by 10.6 s the handover has happened, so it falls
        // inside that 0.2 s window.
        Play(4.8f);
        Assert.False(saw.Hud.activeSelf);
        Play(0.2f);
        Assert.True(saw.Hud.activeSelf && saw.UI_Part.activeSelf);
        Assert.False(saw.cam_lvl_1.activeSelf || saw.t2.activeSelf);
        Assert.True(saw.AI_Player.GetComponent<SWS.splineMove>().enabled);
    }

    [Fact]
    public void OtherLevelsSkipTheIntro()
    {
        LoadLevel(2);
        var saw = Saw();
        // Eleven seconds is past the 10.6 s handover of level 1, yet no intro object or AI spline
        // ever comes on here.
        Play(11);
        Assert.True(saw.Hud.activeSelf && saw.UI_Part.activeSelf);
        Assert.False(saw.p1.activeSelf || saw.cam_lvl_1.activeSelf || saw.t1.activeSelf || saw.t2.activeSelf);
        Assert.False(saw.AI_Player.GetComponent<SWS.splineMove>().enabled);
    }

    [Fact]
    public void CutTreesFallAndTheSixthCompletesTheLevel()
    {
        var game = LoadLevel(2);
        var saw = Saw();
        Play(0.1f);
        for (int cut = 1; cut <= 6; cut++)
        {
            var tree = Trigger("tree");
            Body(tree).isKinematic = true;
            Transform trunk = Make("trunk", parent: tree).transform, crown = Make("crown", parent: tree).transform;
            // A cut makes the tree solid and dynamic at once, so it can fall, while its colliders
            // come later.
            Touch(saw.gameObject, tree);
            Assert.False(tree.GetComponent<BoxCollider>().isTrigger);
            Assert.False(tree.GetComponent<Rigidbody>().isKinematic);
            Assert.Equal(cut == 6, game.LevelComplete.activeSelf);
            // The trunk's BoxCollider is absent at 0.4 s and present by 0.6 s, together with the
            // crown's MeshCollider and the cleared tag.
            Play(0.4f);
            Assert.Null(trunk.GetComponent<BoxCollider>());
            Play(0.2f);
            Assert.NotNull(trunk.GetComponent<BoxCollider>());
            Assert.NotNull(crown.GetComponent<MeshCollider>());
            Assert.Equal("Untagged", tree.tag);
        }
    }

    [Fact]
    public void TreesCutTogetherEachFall()
    {
        LoadLevel(2);
        var saw = Saw();
        // Both trees are touched in the same frame, so each must get its own delayed colliders and
        // untagging rather than only the latest one. GetChild(0) is the trunk, made first.
        var trees = new[] { Trigger("tree"), Trigger("tree") };
        Play(0.1f);
        foreach (var tree in trees)
        {
            Body(tree);
            Make("trunk", parent: tree);
            Make("crown", parent: tree);
            Touch(saw.gameObject, tree);
        }
        Play(0.6f);
        Assert.All(trees, tree => Assert.Equal("Untagged", tree.tag));
        Assert.All(trees, tree => Assert.NotNull(tree.transform.GetChild(0).GetComponent<BoxCollider>()));
    }

    [Fact]
    public void OverStopsTheSawDropsWhatItStandsOnAndLosesTheLevel()
    {
        var game = LoadLevel(1);
        var saw = Saw();
        var handle = Make("GameOver_handle").AddComponent<GameOver_handle>();
        handle.saw = saw.gameObject;
        var log = Make("log");
        var logBody = Body(log);
        logBody.isKinematic = true;
        var over = Trigger("over");
        over.transform.SetParent(log.transform);
        Play(0.1f);
        // The over trigger is a child of a kinematic log; touching it disables the saw and lets
        // the log fall, and LevelFailed appears between 0.05 s and 0.1 s later.
        Touch(handle.gameObject, over);
        Assert.False(saw.enabled);
        Assert.True(logBody.useGravity);
        Assert.False(logBody.isKinematic);
        Play(0.05f);
        Assert.False(game.LevelFailed.activeSelf);
        Play(0.05f);
        Assert.True(game.LevelFailed.activeSelf);
    }
}
