/*
 * Checks how a level ends for each player. Each case touches a tagged trigger with Touch, then
 * plays frames and asserts the Rigidbody flags, the fader's alpha, the swapped blocks, the button
 * locks and the LevelComplete or LevelFailed panel at set times. Each case starts with LoadLevel,
 * which clears the frame loop, so objects from an earlier case never get frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Players;

/// <summary>How the carts and the walkers end a level: falling off, parking, and rebuilding a castle.</summary>
public class LevelEndTests
{
    [Theory]
    [InlineData("Human_Cart")]
    [InlineData("Horse")]
    [InlineData("Four_Man_Walk")]
    public void OverTurnsGravityOnAndLosesTheLevel(string name)
    {
        var game = LoadLevel(2);
        MonoBehaviour player = name == "Human_Cart" ? HandCart() : name == "Horse" ? HorseCart() : Walkers();
        // Plays six frames first, so every script's Start has run before the contact arrives.
        Play(0.1f);
        Touch(player.gameObject, Trigger("over"));
        Assert.True(player.GetComponent<Rigidbody>().useGravity);
        Assert.True(game.LevelFailed.activeSelf);
    }

    [Theory]
    [InlineData("park", 2f)]
    [InlineData("park_2", 1f)]
    public void ParkingTheHandCartSwapsItsBlocksUnderTheFade(string tag, float swap)
    {
        var game = LoadLevel(3);
        var cart = HandCart();
        var (block, swapped) = tag == "park" ? (cart.block, cart.block_2) : (cart.c_block, cart.c_block_2);
        var park = Trigger(tag);
        var body = cart.GetComponent<Rigidbody>();
        Play(0.1f);
        Touch(cart.gameObject, park);
        Assert.True(park.GetComponent<bl_MiniMapItem>().hidden);
        // Stops 0.1 s short of the block swap, which comes 1.9 s after "park" and 0.9 s after
        // "park_2". The cart must stay still even though "move" is held, with the screen nearly
        // covered.
        Hold("move", swap - 0.1f);
        Assert.Equal(0, body.velocity.z);
        Assert.True(Fader.Instance.FadeGroup.alpha > 0.8f);
        Assert.True(block.activeSelf);
        Play(0.2f);
        Assert.False(block.activeSelf);
        Assert.True(swapped.activeSelf);
        Assert.False(game.LevelComplete.activeSelf);
        Play(0.5f);
        Assert.True(game.LevelComplete.activeSelf);
        // "move" is never released in this test, so once the fade is gone the cart is expected to
        // pull away again.
        Play(1);
        Assert.Equal(0, Fader.Instance.FadeGroup.alpha);
        Assert.True(body.velocity.z > 0);
    }

    [Fact]
    public void ParkingTheHorseCartCompletesAtOnceAndHoldsItWhileBlocksGiveWay()
    {
        var game = LoadLevel(2);
        var horse = HorseCart();
        var body = horse.GetComponent<Rigidbody>();
        var park = Trigger("park");
        Play(0.1f);
        Touch(horse.gameObject, park);
        Assert.True(game.LevelComplete.activeSelf);
        Assert.True(body.isKinematic);
        Assert.True(park.GetComponent<bl_MiniMapItem>().hidden);
        // At 1.9 s after the contact the screen must be fully covered, and the block swap must
        // fall within the next 0.2 s.
        Play(1.9f);
        Assert.Equal(1, Fader.Instance.FadeGroup.alpha);
        Assert.True(horse.block.activeSelf);
        Play(0.2f);
        Assert.False(horse.block.activeSelf || horse.block_2.activeSelf);
        Assert.True(horse.block_3.activeSelf && horse.block_4.activeSelf);
        Assert.True(body.isKinematic);
        Play(0.5f);
        Assert.False(body.isKinematic);
        Play(1);
        Assert.Equal(0, Fader.Instance.FadeGroup.alpha);

        // LoadLevel clears the objects, coroutines and buttons, so the second horse starts fresh
        // for the "park_2" case.
        game = LoadLevel(2);
        horse = HorseCart();
        Play(0.1f);
        Touch(horse.gameObject, Trigger("park_2"));
        Assert.True(horse.GetComponent<Rigidbody>().isKinematic);
        Assert.True(game.LevelComplete.activeSelf);
    }

    [Fact]
    public void TheHorseCartsFinishLocksTheButtonsWhileTheBlocksSwap()
    {
        var game = LoadLevel(2);
        var horse = HorseCart();
        var buttons = new[] { horse.Run, horse.Right, horse.Left, horse.Back };
        Play(0.1f);
        Touch(horse.gameObject, Trigger("finish"));
        Assert.All(buttons, b => Assert.False(b.GetComponent<Button>().interactable));
        Play(0.9f);
        Assert.True(horse.c_block.activeSelf);
        Play(0.2f);
        Assert.False(horse.c_block.activeSelf);
        Assert.True(horse.c_block_2.activeSelf);
        Assert.False(game.LevelComplete.activeSelf);
        Play(0.5f);
        Assert.All(buttons, b => Assert.True(b.GetComponent<Button>().interactable));
        Assert.True(game.LevelComplete.activeSelf);
        Play(1);
        Assert.Equal(0, Fader.Instance.FadeGroup.alpha);
    }

    [Theory]
    [InlineData("Human_Cart", "castle", 3)]
    [InlineData("Human_Cart", "castle_2", 8)]
    [InlineData("Four_Man_Walk", "castle", 4)]
    [InlineData("Four_Man_Walk", "castle_2", 5)]
    [InlineData("Four_Man_Walk", "castle_3", 10)]
    [InlineData("Horse", "castle_2", 9)]
    public void ReachingTheCastleRebuildsItAndCompletesTheLevel(string name, string tag, int level)
    {
        var game = LoadLevel(level);
        MonoBehaviour player;
        GameObject camera, castle, scattered, map;
        if (name == "Human_Cart")
        {
            var cart = HandCart();
            (player, map) = (cart, cart.Map);
            (camera, castle, scattered) = tag == "castle" ? (cart.cam_All, cart.castlePart, cart.castle_org) : (cart.cam_lvl_8, cart.part, cart.part_org);
        }
        else if (name == "Horse")
        {
            var horse = HorseCart();
            (player, map, camera, castle, scattered) = (horse, horse.Map, horse.cam_lvl_9, horse.part, horse.part_org);
        }
        else
        {
            var group = Walkers();
            (player, map) = (group, group.Map);
            (camera, castle, scattered) = tag == "castle" ? (group.cam_All, group.castlePart, group.castle_org)
                : tag == "castle_2" ? (group.cam_All, group.castlePart_2, group.castle_org_2) : (group.cam_lvl_10, group.part, group.part_org);
        }
        // Set by a listener added after LoadLevel, since CollisionEnter belongs to the controller
        // that this load made.
        bool reached = false;
        GSF_GameController.Instance.CollisionEnter.AddListener(() => reached = true);
        var trigger = Trigger(tag);
        var body = player.GetComponent<Rigidbody>();
        Play(0.1f);
        Touch(player.gameObject, trigger);
        Assert.False(trigger.GetComponent<MeshRenderer>().enabled);
        Assert.True(trigger.GetComponent<bl_MiniMapItem>().hidden);
        Assert.False(map.activeSelf);
        Assert.True(reached);
        // While "move" is held, the player must stay put under the newly active camera, and the
        // level must not be complete yet.
        Hold("move", 1);
        Assert.True(camera.activeSelf);
        Assert.Equal(0, body.velocity.z);
        Assert.False(game.LevelComplete.activeSelf);
        int completed = 0;
        // Plays 20 s one frame at a time, since 1/60 s rounds to one frame. The panel is hidden
        // each time it shows, so a second completion would be counted again; exactly one is
        // expected.
        for (int frame = 0; frame < 20 * 60; frame++)
        {
            Play(1 / 60f);
            if (!game.LevelComplete.activeSelf) continue;
            completed++;
            game.LevelComplete.SetActive(false);
        }
        Assert.Equal(1, completed);
        // Every castle piece must end within 1% of its starting offset in place, turn and scale.
        Assert.InRange(Misplaced(castle, scattered), 0, 0.01f);
    }
}
