using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The engine's part, which the scene and the player play in Unity: makes a level's objects,
/// presses the on-screen buttons, delivers trigger contacts and plays frames.
/// </summary>
public static class Host
{
    /// <summary>Forgets the last level and makes the GameManager, GSF_GameController and Fader of this one.</summary>
    public static GameManager LoadLevel(int level)
    {
        PlayerLoop.Reset();
        var game = Make("GameManager").AddComponent<GameManager>();
        game.CurrentLevel = level;
        game.LevelComplete = Make("LevelComplete", active: false);
        game.LevelFailed = Make("LevelFailed", active: false);
        Make("GameController").AddComponent<GSF_GameController>();
        var fader = Make("Fader").AddComponent<Fader>();
        fader.FadeGroup = fader.gameObject.AddComponent<CanvasGroup>();
        fader.FadeGroup.alpha = 0;
        return game;
    }

    public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.SetActive(active);
        return made;
    }

    public static Animator Animate(GameObject target, params string[] states)
    {
        var animator = target.AddComponent<Animator>();
        animator.states.AddRange(states);
        return animator;
    }

    /// <summary>A body that stays put until a script turns its gravity on.</summary>
    public static Rigidbody Body(GameObject target)
    {
        var body = target.AddComponent<Rigidbody>();
        body.useGravity = false;
        return body;
    }

    /// <summary>A wheel that turns about x, 100° a second, while its ObjectRotator is enabled.</summary>
    public static GameObject Wheel(string name)
    {
        var rotator = Make(name).AddComponent<ObjectRotator>();
        rotator.Speed = new Vector3(100, 0, 0);
        rotator.enabled = false;
        return rotator.gameObject;
    }

    /// <summary>A trigger with the tag, a marker mesh and a minimap icon.</summary>
    public static GameObject Trigger(string tag)
    {
        var trigger = Make(tag, tag);
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<MeshRenderer>();
        trigger.AddComponent<bl_MiniMapItem>();
        return trigger;
    }

    /// <summary>The hand cart with what its fields name, as levels 3 and 8 hold it.</summary>
    public static Human_Cart HandCart()
    {
        var cart = Make("Human_Cart").AddComponent<Human_Cart>();
        Animate(cart.gameObject, "grinding", "Idle_new", "back");
        Body(cart.gameObject);
        cart.w1 = Wheel("wheel 1");
        cart.w2 = Wheel("wheel 2");
        cart.block = Make("block");
        cart.block_2 = Make("block_2", active: false);
        cart.c_block = Make("c_block");
        cart.c_block_2 = Make("c_block_2", active: false);
        (cart.castlePart, cart.castle_org) = Castle(4);
        (cart.part, cart.part_org) = Castle(3);
        cart.cam_All = Make("cam_All", active: false);
        cart.cam_lvl_8 = Make("cam_lvl_8", active: false);
        cart.Map = Make("Map");
        (cart.Run, cart.Right, cart.Left, cart.Back) = Buttons();
        return cart;
    }

    /// <summary>The four on-screen buttons: "move", "right", "left" and "back".</summary>
    public static (GameObject, GameObject, GameObject, GameObject) Buttons()
    {
        var hud = Make("HUD");
        GameObject Button(string name)
        {
            var button = Make(name, parent: hud);
            button.AddComponent<UnityEngine.UI.Button>();
            return button;
        }
        return (Button("Run"), Button("Right"), Button("Left"), Button("Back"));
    }

    /// <summary>A castle of pieces in their places, and a copy of it with each piece at Loose(i).</summary>
    public static (GameObject castle, GameObject scattered) Castle(int pieces)
    {
        GameObject castle = Make("castle parts"), scattered = Make("castle copy");
        for (int i = 0; i < pieces; i++)
        {
            var place = Make("piece " + i, parent: castle).transform;
            place.position = new Vector3(i, 2 * i, 0);
            place.rotation = Quaternion.Euler(0, 30 * i, 0);
            var piece = Make("loose piece " + i, parent: scattered).transform;
            (piece.position, piece.rotation, piece.localScale) = Loose(i);
        }
        return (castle, scattered);
    }

    static (Vector3, Quaternion, Vector3) Loose(int i) => (new Vector3(10 + i, 0, -5 * i), Quaternion.Euler(90, 0, 45), new Vector3(0.2f, 0.2f, 0.2f));

    /// <summary>How far the copy's pieces still are from their places, at most, as a share of how far they started.</summary>
    public static float Misplaced(GameObject castle, GameObject scattered)
    {
        float worst = 0;
        for (int i = 0; i < castle.transform.childCount; i++)
        {
            Transform place = castle.transform.GetChild(i), piece = scattered.transform.GetChild(i);
            var (position, rotation, scale) = Loose(i);
            worst = Math.Max(worst, Vector3.Distance(piece.position, place.position) / Vector3.Distance(position, place.position));
            worst = Math.Max(worst, Quaternion.Angle(piece.rotation, place.rotation) / Quaternion.Angle(rotation, place.rotation));
            worst = Math.Max(worst, Vector3.Distance(piece.localScale, place.localScale) / Vector3.Distance(scale, place.localScale));
        }
        return worst;
    }

    /// <summary>Delivers the contact as Unity's physics does, to every script on the toucher.</summary>
    public static void Touch(GameObject toucher, GameObject trigger) => toucher.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());

    public static void Hold(string button, float seconds)
    {
        CrossPlatformInputManager.SetButtonDown(button);
        Play(seconds);
    }

    /// <summary>Lets the button go and plays the frame that reads it.</summary>
    public static void Release(string button)
    {
        CrossPlatformInputManager.SetButtonUp(button);
        PlayerLoop.Play(1);
    }

    public static void Play(float seconds) => PlayerLoop.Play((int)Math.Round(seconds * 60));
}
