/*
 * Drives a horse cart on one Rigidbody from the cross-platform move, turn and back buttons,
 * playing walk, reverse or idle clips on bull and spinning the wheel objects w1 and w2 while it
 * moves. Update applies forward and backward force and fixed torque, lets the run and stop_3 flags
 * decide which clip to resume on release, then calls play. Trigger tags drive the level flow. park
 * and finish report progress and swap blocking objects behind a screen fade, park_2 freezes the
 * cart, castle_2 locks the controls and starts the stepped part assembly, and over reports a loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Horse : MonoBehaviour
{

    /// <summary>
    /// bull needs an Animator with Horse_Walk, Horse_Walk_2 and Horse_Idle states. w1 and w2 need
    /// ObjectRotator components, which are switched on while a drive or turn button is held and off
    /// on release.
    /// </summary>
    public GameObject bull, w1, w2;
    private Rigidbody rg;
    private bool can_move = true;
    private bool stop_3 = true;
    private bool controls_on = true;

    [Header("Horse_Cart")]
    public GameObject block, block_2, block_3, block_4;
    //Castle 
    [Header("Level-9 Data")]
    public GameObject part;
    public List<Transform> part_detail;
    public GameObject part_org;
    private bool building_2, stop_2;
    public GameObject cam_lvl_9;
    public GameObject Run, Right, Left, Back;
    /// <summary>
    /// Map is hidden by the castle_2 trigger. After finish, wait_2 hides c_block and shows
    /// c_block_2, just as wait swaps block and block_2 for block_3 and block_4 after park.
    /// </summary>
    public GameObject c_block, c_block_2, Map;
    public GameObject Hud;
    // Use this for initialization
    void Start()
    {
        rg = GetComponent<Rigidbody>();

        // Filled on every level, so part must be assigned. Castle_2 reads entry i as the target
        // for part_org's child i, so the list must start empty for the indices to match.
        for (int i = 0; i < part.transform.childCount; i++)
        {
            part_detail.Add(part.transform.GetChild(i));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (CrossPlatformInputManager.GetButton("move") && can_move && controls_on == true)
        {
            bull.gameObject.GetComponent<Animator>().Play("Horse_Walk");
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * Time.deltaTime * 1000f);
            w1.gameObject.GetComponent<ObjectRotator>().enabled = true;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = true;
            run = true;
        }
        else if (CrossPlatformInputManager.GetButtonUp("move") && controls_on == true)
        {
            bull.gameObject.GetComponent<Animator>().Play("Horse_Idle");
            w1.gameObject.GetComponent<ObjectRotator>().enabled = false;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = false;
            run = false;
        }

        // stop_2 is set only by the castle_2 trigger and never cleared, so from then on bull is
        // forced to Horse_Idle every frame.
        if (stop_2 == true)
        {
            bull.gameObject.GetComponent<Animator>().Play("Horse_Idle");
        }



        if (CrossPlatformInputManager.GetButton("right") && controls_on == true)
        {
            // Horse_Walk plays on a turn only while back is not held, since back clears stop_3;
            // the wheels spin either way.
            if (stop_3 == true)
            {
                bull.gameObject.GetComponent<Animator>().Play("Horse_Walk");
            }
            GetComponent<Rigidbody>().AddRelativeTorque(0, 10, 0);
            w1.gameObject.GetComponent<ObjectRotator>().enabled = true;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = true;
        }
        else if (CrossPlatformInputManager.GetButtonUp("right") && controls_on == true)
        {
            // On turn release the walk resumes if move or back set run. The wheels stop
            // regardless, even with move still held, until the move branch re-enables them on the
            // next frame.
            if (run == true)
            {
                bull.gameObject.GetComponent<Animator>().Play("Horse_Walk");
            }
            else
            {
                bull.gameObject.GetComponent<Animator>().Play("Horse_Idle");
            }
            w1.gameObject.GetComponent<ObjectRotator>().enabled = false;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = false;
        }
        if (CrossPlatformInputManager.GetButton("left") && controls_on == true)
        {
            if (stop_3 == true)
            {
                bull.gameObject.GetComponent<Animator>().Play("Horse_Walk");
            }
            GetComponent<Rigidbody>().AddRelativeTorque(0, -10, 0);
            w1.gameObject.GetComponent<ObjectRotator>().enabled = true;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = true;
        }
        else if (CrossPlatformInputManager.GetButtonUp("left") && controls_on == true)
        {
            if (run == true)
            {
                bull.gameObject.GetComponent<Animator>().Play("Horse_Walk");
            }
            else
            {
                bull.gameObject.GetComponent<Animator>().Play("Horse_Idle");
            }
            w1.gameObject.GetComponent<ObjectRotator>().enabled = false;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = false;
        }
        if (CrossPlatformInputManager.GetButton("back") && controls_on == true)
        {
            bull.gameObject.GetComponent<Animator>().Play("Horse_Walk_2");
            GetComponent<Rigidbody>().AddRelativeForce(-Vector3.forward * Time.deltaTime * 1000f);
            w1.gameObject.GetComponent<ObjectRotator>().enabled = true;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = true;
            stop_3 = false;
            run = true;
        }
        else if (CrossPlatformInputManager.GetButtonUp("back") && controls_on == true)
        {
            bull.gameObject.GetComponent<Animator>().Play("Horse_Idle");
            w1.gameObject.GetComponent<ObjectRotator>().enabled = false;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = false;
            stop_3 = true;
            run = false;
        }
        play();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("over"))
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            GameManager.Instance.GameLoose(0);
        }
        // park reports the task at once, freezes the cart by making it kinematic, and fades in
        // before starting wait.
        if (col.gameObject.CompareTag("park"))
        {
            bull.gameObject.GetComponent<Animator>().Play("Horse_Idle");
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            GameManager.Instance.TaskComplete();
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            Fader.Instance.FadeIn(1f);
            StartCoroutine(wait());
        }
        if (col.gameObject.CompareTag("park_2"))
        {
            // park_2 reports the task and leaves the cart kinematic; only wait, started by park,
            // turns isKinematic back off.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            GameManager.Instance.TaskComplete();
        }

        // castle_2 hides the trigger and Map, turns on cam_lvl_9 and sets building_2 so play
        // starts Castle_2 every frame. controls_on is cleared and never set again here, so every
        // button stops responding.
        if (col.gameObject.CompareTag("castle_2"))
        {
            building_2 = true;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            cam_lvl_9.SetActive(true);
            Map.SetActive(false);
            can_move = false;
            stop_2 = true;
            GSF_GameController.Instance.CollisionEnter.Invoke();
            controls_on = false;
        }

        // finish makes the four on-screen buttons non-interactable and fades in; wait_2 restores
        // them 1.5 s later and only then reports TaskComplete.
        if (col.gameObject.CompareTag("finish"))
        {
            bull.gameObject.GetComponent<Animator>().Play("Horse_Idle");
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            Run.gameObject.GetComponent<Button>().interactable = false;
            Right.gameObject.GetComponent<Button>().interactable = false;
            Left.gameObject.GetComponent<Button>().interactable = false;
            Back.gameObject.GetComponent<Button>().interactable = false;
            Fader.Instance.FadeIn(1f);
            StartCoroutine(wait_2());
        }
    }

    bool run;
    /// <summary>
    /// 2 s after park the block pairs swap, and 0.5 s later the cart becomes dynamic again and the
    /// fade out starts, 2.5 s after entry.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        block.SetActive(false);
        block_2.SetActive(false);
        block_3.SetActive(true);
        block_4.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        Fader.Instance.FadeOut(1f);
    }

    IEnumerator wait_2()
    {
        yield return new WaitForSeconds(1f);
        c_block.SetActive(false);
        c_block_2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Fader.Instance.FadeOut(1f);
        Run.gameObject.GetComponent<Button>().interactable = true;
        Right.gameObject.GetComponent<Button>().interactable = true;
        Left.gameObject.GetComponent<Button>().interactable = true;
        Back.gameObject.GetComponent<Button>().interactable = true;
        GameManager.Instance.TaskComplete();
    }

    void play()
    {

        if (building_2 == true)
        {
            StartCoroutine(Castle_2());
        }


    }


    /// <summary>
    /// Same stepped assembly as in Four_Man_Walk; play() starts one of these each frame while
    /// building_2 is true, and the first one to finish reports TaskComplete.
    /// </summary>
    IEnumerator Castle_2()
    {
        yield return new WaitForSeconds(0.5f);
        // The loop runs over part's children but writes part_org's, so part_org needs at least
        // that many children. With 10 pieces, the first copy reaches its check after 0.5 + 10 ×
        // 0.7 + 5 = 12.5 s.
        for (int i = 0; i < part.transform.childCount; i++)
        {
            part_org.transform.GetChild(i).position = Vector3.Lerp(part_org.transform.GetChild(i).position, part_detail[i].position, Time.deltaTime);
            part_org.transform.GetChild(i).rotation = Quaternion.Slerp(part_org.transform.GetChild(i).rotation, part_detail[i].rotation, Time.deltaTime);
            part_org.transform.GetChild(i).localScale = Vector3.Lerp(part_org.transform.GetChild(i).localScale, part_detail[i].localScale, Time.deltaTime);
            yield return new WaitForSeconds(0.7f);
        }
        yield return new WaitForSeconds(5f);
        if (building_2 == true) GameManager.Instance.TaskComplete();
        building_2 = false;
    }
}
