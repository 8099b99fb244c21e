/*
 * Tests check three things level by level: which scene objects Parts_Handling switches on or off,
 * that AI carts start their animations and wheel rotators and halt at a park trigger, and that
 * hull patches spark, hide and complete level 6 on the eighteenth. Each test loads a level through
 * Host first, builds objects with Host helpers, advances time with Play, then asserts on active
 * flags, components and Animator state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

/// <summary>What a level sets up on its own: Parts_Handling, the AI carts, and the hull's patches.</summary>
public class LevelTests
{
    [Theory]
    [InlineData(1, "Cam_main_orbit Back", "")]
    [InlineData(2, "Cam_main_orbit Map Back", "")]
    [InlineData(3, "Cam_main_orbit Map Back", "")]
    [InlineData(4, "Cam_main_orbit Map", "")]
    [InlineData(5, "Cam_main_orbit Map Back", "")]
    [InlineData(6, "Cam_main_orbit", "hull_part Right Left Map")]
    [InlineData(7, "Main_cam", "pad Run Right Left")]
    [InlineData(8, "Cam_main_orbit Map Back", "")]
    [InlineData(9, "Cam_main_orbit Map Back", "")]
    [InlineData(10, "Cam_main_orbit Map Back", "")]
    [InlineData(0, "", "")]
    [InlineData(11, "", "")]
    public void PartsHandlingSwitchesWhatTheLevelUses(int level, string shown, string hidden)
    {
        // Each level runs twice, once with every part starting inactive and once with all active,
        // so one table covers switching on and switching off.
        foreach (var active in new[] { false, true })
        {
            LoadLevel(level);
            // The component and all its references are set up after LoadLevel and before Play runs
            // any frame.
            var parts = Make("Parts_Handling").AddComponent<Parts_Handling>();
            var all = new[] { "Map", "hull_part", "Cam_main_orbit", "Main_cam", "pad", "Run", "Left", "Right", "Back" }.ToDictionary(n => n, n => Make(n, active: active));
            (parts.Map, parts.hull_part, parts.Cam_main_orbit, parts.Main_cam, parts.pad) = (all["Map"], all["hull_part"], all["Cam_main_orbit"], all["Main_cam"], all["pad"]);
            (parts.Run, parts.Left, parts.Right, parts.Back) = (all["Run"], all["Left"], all["Right"], all["Back"]);
            Play(0.1f);
            foreach (var (name, part) in all)
                Assert.True(part.activeSelf == (active ? !hidden.Split(' ').Contains(name) : shown.Split(' ').Contains(name)), $"{name} on level {level}");
        }
    }

    /// <summary>
    /// A horse uses only w1 and w2 and an elephant only w_1 to w_4, but every cart gets all six
    /// wheels.
    /// </summary>
    static Horse_AI AiCart(params string[] states)
    {
        var ai = Make("AI cart").AddComponent<Horse_AI>();
        Animate(ai.gameObject, states);
        ai.gameObject.AddComponent<SWS.splineMove>();
        (ai.w1, ai.w2, ai.w_1, ai.w_2, ai.w_3, ai.w_4) = (Wheel("w1"), Wheel("w2"), Wheel("w_1"), Wheel("w_2"), Wheel("w_3"), Wheel("w_4"));
        return ai;
    }

    /// <summary>
    /// Only levels 2 and 9 set the horse walking; on level 4 its Animator state stays null and its
    /// wheels stay still, while the elephant runs on all three.
    /// </summary>
    [Theory]
    [InlineData(2, true)]
    [InlineData(9, true)]
    [InlineData(4, false)]
    public void AiCartsRunAndTheHorseStopsAtItsPark(int level, bool horseRuns)
    {
        LoadLevel(level);
        var horse = AiCart("Horse_Walk", "Horse_Idle");
        var elephant = AiCart("Run");
        Play(0.5f);
        Assert.Equal(horseRuns ? "Horse_Walk" : null, horse.GetComponent<Animator>().state);
        Assert.Equal(horseRuns, horse.w1.GetComponent<ObjectRotator>().enabled && horse.w2.GetComponent<ObjectRotator>().enabled);
        Assert.Equal("Run", elephant.GetComponent<Animator>().state);
        Assert.All(new[] { elephant.w_1, elephant.w_2, elephant.w_3, elephant.w_4 }, w => Assert.True(w.GetComponent<ObjectRotator>().enabled));
        // Reaching park pauses the horse's spline and stops its wheels on every level, but
        // switches it to Horse_Idle only where it was walking.
        Touch(horse.gameObject, Trigger("park"));
        Play(0.1f);
        Assert.True(horse.GetComponent<SWS.splineMove>().paused);
        Assert.Equal(horseRuns ? "Horse_Idle" : null, horse.GetComponent<Animator>().state);
        Assert.False(horse.w1.GetComponent<ObjectRotator>().enabled || horse.w2.GetComponent<ObjectRotator>().enabled);
    }

    [Fact]
    public void PatchesFlareThenSettleAndTheEighteenthCompletesTheLevelEachCountedOnce()
    {
        var game = LoadLevel(6);
        var hull = Make("Hull").AddComponent<Hull>();
        Play(0.1f);
        for (int patched = 1; patched <= 18; patched++)
        {
            var patch = Trigger("patch");
            var sparks = Make("sparks", parent: patch, active: false).AddComponent<ParticleSystem>();
            // The same patch is touched twice; if the repeat counted, LevelComplete would already
            // show at the ninth patch, since 2 × 9 = 18.
            Touch(hull.gameObject, patch);
            Touch(hull.gameObject, patch);
            Assert.True(sparks.gameObject.activeSelf);
            Assert.Equal(patched == 18, game.LevelComplete.activeSelf);
            // The patch stays visible for at least 0.9 s and is hidden by 1.1 s, while its sparks
            // still play then and have stopped by 2.1 s.
            Play(0.9f);
            Assert.True(patch.GetComponent<MeshRenderer>().enabled);
            Play(0.2f);
            Assert.False(patch.GetComponent<MeshRenderer>().enabled);
            Assert.True(sparks.isPlaying);
            Play(1);
            Assert.False(sparks.isPlaying);
        }
    }
}
