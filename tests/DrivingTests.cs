/*
 * Runs each player's movement script through the stub frame loop. It presses the virtual buttons
 * with Hold and Release and checks the animator state, the Rigidbody's velocity and spin, and the
 * wheel's turn after each step. Drives holds the checks that the carts and the walkers share. The
 * saw gets its own sequence because it also switches isKinematic and its position is checked
 * instead of its velocity.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Host;
using static Players;

/// <summary>Each player driven with the on-screen buttons "move", "right", "left" and "back".</summary>
public class DrivingTests
{
    /// <summary>What the hand cart, the horse cart and the walkers share: forces and torques, and their three animations.</summary>
    static void Drives(Rigidbody body, Func<string> state, string walk, string idle, string back, GameObject wheel = null)
    {
        // Gives the wheel's total turn from identity in degrees: 1 s of "move" at 100°/s is 60
        // frames of about 1.67°, roughly 100°, well over the 50 checked below. With no wheel this
        // gives 0, so the walkers expect no turn.
        float Turned() => wheel == null ? 0 : Quaternion.Angle(Quaternion.identity, wheel.transform.rotation);
        Play(0.1f);
        Hold("move", 1);
        Assert.Equal(walk, state());
        Assert.True(body.velocity.z > 0);
        Assert.Equal(wheel != null, Turned() > 50);
        Release("move");
        // Release plays the single frame in which the stub reports the button as let go, so the
        // idle state must be set in that frame.
        Assert.Equal(idle, state());
        var stopped = Turned();
        Play(0.5f);
        Assert.Equal(stopped, Turned());

        foreach (var (button, turn) in new[] { ("right", 1), ("left", -1) })
        {
            var spin = body.angularVelocity.y;
            Hold(button, 0.5f);
            Assert.Equal(walk, state());
            // Compares the change in spin rather than the spin itself, since the stub body keeps
            // whatever angular velocity earlier presses added.
            Assert.Equal(turn, Math.Sign(body.angularVelocity.y - spin));
            Release(button);
            Assert.Equal(idle, state());
        }

        Hold("back", 2);
        Assert.Equal(back, state());
        Assert.True(body.velocity.z < 0);
        Release("back");
        Assert.Equal(idle, state());

        // Letting go of a turn while "move" is still held must fall back to walking, not to idle.
        Hold("move", 0.1f);
        Hold("left", 0.1f);
        Release("left");
        Assert.Equal(walk, state());
        Release("move");
        Assert.Equal(idle, state());
    }

    [Fact]
    public void HandCartGrindsForwardWithItsWheelsTurning()
    {
        LoadLevel(3);
        var cart = HandCart();
        Drives(cart.GetComponent<Rigidbody>(), () => cart.GetComponent<Animator>().state, "grinding", "Idle_new", "back", cart.w1);
    }

    [Fact]
    public void HorseCartWalksWithItsWheelsTurning()
    {
        LoadLevel(2);
        var horse = HorseCart();
        Drives(horse.GetComponent<Rigidbody>(), () => horse.bull.GetComponent<Animator>().state, "Horse_Walk", "Horse_Idle", "Horse_Walk_2", horse.w1);
    }

    [Fact]
    public void FourWalkersStepTogether()
    {
        LoadLevel(4);
        var group = Walkers();
        Drives(group.GetComponent<Rigidbody>(), () => Walking(group), "Walk 2", "Idle_new", "walk_back");
    }

    [Fact]
    public void SawWalksAlongItsOwnXAndIsKinematicOnceLetGo()
    {
        LoadLevel(2);
        var saw = Saw();
        // Turned 90° about y, the saw's own x axis points along world -z. So 1 s of "move" should
        // leave it at z = -1, and 1 s of "back" should bring it back to 0, both compared to two
        // decimals.
        saw.transform.rotation = Quaternion.Euler(0, 90, 0);
        var body = saw.GetComponent<Rigidbody>();
        // Joins the distinct states of both men, so a single name means they agree and a mismatch
        // shows as two.
        string State() => string.Join(",", new[] { saw.m1, saw.m2 }.Select(m => m.GetComponent<Animator>().state).Distinct());
        Play(0.1f);

        Hold("move", 1);
        Assert.Equal("Walk 2", State());
        Assert.False(body.isKinematic);
        Assert.Equal(-1, saw.transform.position.z, 2);
        Release("move");
        Assert.Equal("Idle_new", State());
        Assert.True(body.isKinematic);

        foreach (var (button, turn) in new[] { ("right", 1), ("left", -1) })
        {
            var spin = body.angularVelocity.y;
            Hold(button, 0.5f);
            Assert.Equal("Walk 2", State());
            Assert.False(body.isKinematic);
            Assert.Equal(turn, Math.Sign(body.angularVelocity.y - spin));
            Release(button);
            Assert.Equal("Idle_new", State());
            Assert.True(body.isKinematic);
        }

        Hold("back", 1);
        Assert.Equal("walk_back", State());
        Assert.False(body.isKinematic);
        Assert.Equal(0, saw.transform.position.z, 2);
        Release("back");
        Assert.Equal("Idle_new", State());

        Hold("move", 0.1f);
        Hold("right", 0.1f);
        Release("right");
        Assert.Equal("Walk 2", State());
    }
}
