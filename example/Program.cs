/*
 * Builds level 3 with Host's helpers and then drives the scene by hand. Button holds and trigger
 * contacts feed the stub's PlayerLoop, which plays 60 frames per simulated second. Report prints
 * the cart, fader, panels and castle after each step, and the run's outcome becomes the process
 * exit code.
 */
using System;
using UnityEngine;
using static Host;

// Loads level 3 as its scene would, then plays it: the hand cart drives, parks, and reaches the
// castle, which rebuilds itself. Exits 0 once the level is complete with the castle in place.
var game = LoadLevel(3);
var cart = HandCart();
// The four buttons share the HUD parent that Buttons made, so hiding that one object hides all of
// them.
var hud = cart.Run.transform.parent.gameObject;
cart.Map.SetActive(false);
// The listener is added after LoadLevel because GSF_GameController.Instance is set only when the
// new controller's Awake runs inside AddComponent.
GSF_GameController.Instance.CollisionEnter.AddListener(() => hud.SetActive(false));

var parts = Make("Parts_Handling").AddComponent<Parts_Handling>();
parts.Map = cart.Map;
parts.Cam_main_orbit = Make("Cam_main_orbit", active: false);
(parts.Run, parts.Right, parts.Left, parts.Back) = (cart.Run, cart.Right, cart.Left, cart.Back);
parts.Back.SetActive(false);

var park = Trigger("park");
var castle = Trigger("castle");

void Report(string step) => Console.WriteLine(
    $"{step}: animation {cart.GetComponent<Animator>().state}, velocity {cart.GetComponent<Rigidbody>().velocity}, " +
    $"wheel turned {Quaternion.Angle(Quaternion.identity, cart.w1.transform.rotation):0}°, fade {Fader.Instance.FadeGroup.alpha:0.00}, " +
    $"block {cart.block.activeSelf}, block_2 {cart.block_2.activeSelf}, map {cart.Map.activeSelf}, back button {parts.Back.activeSelf}, " +
    $"castle pieces off by {Misplaced(cart.castlePart, cart.castle_org):P1}, " +
    $"HUD {hud.activeSelf}, complete {game.LevelComplete.activeSelf}, failed {game.LevelFailed.activeSelf}");

Report("level 3 loaded");
Play(0.1f);
Report("first frames played");
Hold("move", 1);
Report("\"move\" held 1 s");
Release("move");
Play(0.5f);
Report("\"move\" let go");
Touch(cart.gameObject, park);
Play(3);
Report("\"park\" touched, 3 s played");
Touch(cart.gameObject, castle);
// Polls once per simulated second for up to 30 s. Success needs the LevelComplete panel shown and
// every castle piece within 1% of its starting offset in place, turn and scale.
for (int second = 1; second <= 30; second++)
{
    Play(1);
    if (game.LevelComplete.activeSelf && Misplaced(cart.castlePart, cart.castle_org) < 0.01f)
    {
        Report($"\"castle\" touched, {second} s played");
        return 0;
    }
}
Report("\"castle\" touched, 30 s played, the castle is not rebuilt");
return 1;
