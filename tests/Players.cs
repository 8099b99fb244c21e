/*
 * Builders for the horse cart, the four-man walker group and the saw attach each component and
 * fill its fields with named objects, wheels, castle pairs and the Run, Right, Left and Back
 * buttons, setting starting active flags on some. Tests call them after LoadLevel and before Play,
 * so the references are in place before any frame runs. Walking reduces the group's four Animator
 * states to one value for assertions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;

// The engine's player loop, buttons and singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The players other than the hand cart (Host.HandCart), with what their fields name.</summary>
static class Players
{
    public static Horse HorseCart()
    {
        var horse = Make("Horse").AddComponent<Horse>();
        Body(horse.gameObject);
        horse.bull = Make("bull");
        Animate(horse.bull, "Horse_Walk", "Horse_Idle", "Horse_Walk_2");
        horse.w1 = Wheel("wheel 1");
        horse.w2 = Wheel("wheel 2");
        horse.block = Make("block");
        horse.block_2 = Make("block_2");
        horse.block_3 = Make("block_3", active: false);
        horse.block_4 = Make("block_4", active: false);
        horse.c_block = Make("c_block");
        horse.c_block_2 = Make("c_block_2", active: false);
        (horse.part, horse.part_org) = Castle(3);
        horse.cam_lvl_9 = Make("cam_lvl_9", active: false);
        horse.Map = Make("Map");
        (horse.Run, horse.Right, horse.Left, horse.Back) = Buttons();
        return horse;
    }

    public static Four_Man_Walk Walkers()
    {
        var group = Make("Four_Man_Walk").AddComponent<Four_Man_Walk>();
        Body(group.gameObject);
        (group.m1, group.m2, group.m3, group.m4) = (Walker("m1"), Walker("m2"), Walker("m3"), Walker("m4"));
        (group.castlePart, group.castle_org) = Castle(4);
        (group.castlePart_2, group.castle_org_2) = Castle(3);
        (group.part, group.part_org) = Castle(2);
        group.cam_All = Make("cam_All", active: false);
        group.cam_lvl_10 = Make("cam_lvl_10", active: false);
        group.Map = Make("Map");
        (group.Run, group.Right, group.Left, group.Back) = Buttons();
        return group;
    }

    /// <summary>The state that all four walkers play, or "mixed".</summary>
    public static string Walking(Four_Man_Walk group)
    {
        // Distinct collapses matching states, so four walkers on "Walk 2" return "Walk 2", while
        // three on "Walk 2" and one on "Idle_new" leave two entries and return "mixed". Four null
        // states return null.
        var states = new[] { group.m1, group.m2, group.m3, group.m4 }.Select(m => m.GetComponent<Animator>().state).Distinct().ToList();
        return states.Count == 1 ? states[0] : "mixed";
    }

    public static Human_Saw Saw()
    {
        var saw = Make("Human_Saw").AddComponent<Human_Saw>();
        // The saw's body is made kinematic.
        Body(saw.gameObject).isKinematic = true;
        (saw.m1, saw.m2) = (Walker("m1"), Walker("m2"));
        saw.p1 = Make("p1", active: false);
        saw.p2 = Make("p2", active: false);
        saw.t1 = Make("t1", active: false);
        saw.t2 = Make("t2", active: false);
        saw.cam_lvl_1 = Make("cam_lvl_1", active: false);
        saw.Hud = Make("Hud");
        saw.UI_Part = Make("UI_Part");
        saw.AI_Player = Make("AI_Player");
        // AI_Player's spline starts disabled so tests can tell whether the saw's intro enabled it:
        // SawTests expect it on after the level 1 intro and still off on level 2.
        saw.AI_Player.AddComponent<SWS.splineMove>().enabled = false;
        return saw;
    }

    /// <summary>
    /// Walkers of the group and the saw share these three Animator states.
    /// </summary>
    static GameObject Walker(string name)
    {
        var walker = Make(name);
        Animate(walker, "Walk 2", "Idle_new", "walk_back");
        return walker;
    }
}
