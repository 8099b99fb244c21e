/*
 * Drives a physics cart from on-screen buttons and runs two level-specific sequences that assemble
 * a structure piece by piece. Update turns button state into force, torque and animations, then
 * calls play, which starts the Castle or Castle_2 coroutine while building or building_2 is set.
 * OnTriggerEnter sets those flags when the cart hits a castle or castle_2 trigger, and at the same
 * moment locks the controls and swaps the camera. Park triggers instead fade the screen and swap
 * block objects. On levels 3 and 8, Start must fill the target transform lists before the
 * coroutines index them.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Human_Cart : MonoBehaviour
{
    /// <summary>
    /// w1 and w2 each carry an ObjectRotator that is enabled while move or back is held and
    /// disabled when either is released.
    /// </summary>
    public GameObject w1;
    public GameObject w2;
    bool building;
    /// <summary>
    /// can_move gates only the move button, while controls_on gates every button branch, so castle
    /// triggers clear both to freeze all input handling.
    /// </summary>
    bool can_move = true;
    /// <summary>
    /// stop_3 is false while back is held, so pressing right or left then does not replace the back
    /// animation with grinding.
    /// </summary>
    bool stop_3 = true;
    bool stop_4 = true;

    [Header("Human_Cart")]
    public GameObject block, block_2;

    [Header("Castle Part")]
    public GameObject castlePart;
    /// <summary>
    /// Start appends castlePart's children in child order, and Castle pairs index i here with child
    /// i of castle_org. The list must therefore start empty, and castle_org needs at least as many
    /// children as castlePart.
    /// </summary>
    public List<Transform> Castle_Data;
    public GameObject castle_org;
    public GameObject cam_All;
    public GameObject Run, Right, Left, Back;

    [Header("Lvl-8 Part")]
    public GameObject part;
    /// <summary>
    /// Pairs with part_org the same way Castle_Data pairs with castle_org: filled on level 8 and
    /// read by index in Castle_2.
    /// </summary>
    public List<Transform> part_detail;
    public GameObject part_org;
    bool building_2;
    public GameObject cam_lvl_8;
    public GameObject c_block, c_block_2;

    bool controls_on = true;

    public GameObject Map;


    private void Start()
    {
        if (GameManager.Instance.CurrentLevel == 3)
        {
            for (int i = 0; i < castlePart.transform.childCount; i++)
            {
                Castle_Data.Add(castlePart.transform.GetChild(i));
            }
        }

        if(GameManager.Instance.CurrentLevel == 8)
        {
            for(int i=0; i<part.transform.childCount; i++)
            {
                part_detail.Add(part.transform.GetChild(i));
            }
        }
    }
    /// <summary>
    /// Once a castle trigger sets stop_2, Update plays Idle_new every frame; nothing shown here
    /// clears it.
    /// </summary>
    bool stop_2;
    /// <summary>
    /// run records whether move or back is held, so releasing a turn button returns to grinding
    /// while the cart is still driving and to Idle_new otherwise.
    /// </summary>
    bool run;
    bool run_2;

    // Update is called once per frame
    void Update()
    {

        if (CrossPlatformInputManager.GetButton("move") && can_move && controls_on)
        {
            gameObject.GetComponent<Animator>().Play("grinding");
            // The force scales with frame time: a 0.02 s frame pushes 20 units along the cart's
            // own forward axis, so the push per second stays near 1000 at any frame rate.
            transform.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * Time.deltaTime*1000);
            w1.gameObject.GetComponent<ObjectRotator>().enabled = true;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = true;
            run = true;
        }
        else if(CrossPlatformInputManager.GetButtonUp("move") && controls_on)
        {
          gameObject.GetComponent<Animator>().Play("Idle_new");
            w1.gameObject.GetComponent<ObjectRotator>().enabled = false;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = false;
            run = false;
        }

        if (stop_2)
        {
            gameObject.GetComponent<Animator>().Play("Idle_new");
        }
        

        if (CrossPlatformInputManager.GetButton("right") && controls_on )
        {
            if (stop_3)
            {
                gameObject.GetComponent<Animator>().Play("grinding");
            }
            // Turning applies a fixed torque of 8 around local Y on each frame the button is held;
            // left applies -8.
            transform.GetComponent<Rigidbody>().AddRelativeTorque(0,8,0);
        }
        else if (CrossPlatformInputManager.GetButtonUp("right") && controls_on)
        {
            if (run)
            {
                gameObject.GetComponent<Animator>().Play("grinding");
            }
            else
            {
                gameObject.GetComponent<Animator>().Play("Idle_new");
            }

        }

        if (CrossPlatformInputManager.GetButton("left") && controls_on)
        {
            if (stop_3)
            {
                gameObject.GetComponent<Animator>().Play("grinding");
            }
            transform.GetComponent<Rigidbody>().AddRelativeTorque(0, -8, 0);

        }
        else if (CrossPlatformInputManager.GetButtonUp("left") && controls_on)
        {
            if (run)
            {
                gameObject.GetComponent<Animator>().Play("grinding");
            }
            else
            {
                gameObject.GetComponent<Animator>().Play("Idle_new");
            }

        }

        if (CrossPlatformInputManager.GetButton("back") && controls_on)
        {
            gameObject.GetComponent<Animator>().Play("back");
            transform.GetComponent<Rigidbody>().AddRelativeForce(-Vector3.forward * Time.deltaTime * 1000);
            w1.gameObject.GetComponent<ObjectRotator>().enabled = true;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = true;
            stop_3 = false;
            run = true;
        }
        else if (CrossPlatformInputManager.GetButtonUp("back") && controls_on)
        {
            gameObject.GetComponent<Animator>().Play("Idle_new");
            run = false;
            w1.gameObject.GetComponent<ObjectRotator>().enabled = false;
            w2.gameObject.GetComponent<ObjectRotator>().enabled = false;
            stop_3 = true;
            run = false;
        }
        // play runs after input handling on every frame, including frames where controls_on is
        // false.
        play();
    }

    /// <summary>
    /// A new Castle or Castle_2 coroutine starts on each frame its flag is set, because the flag is
    /// cleared only at the end of a coroutine.
    /// </summary>
    void play()
    {
        if (building)
        {
            StartCoroutine(Castle());
        }
        if (building_2)
        {
            StartCoroutine(Castle_2());
        }
    }


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("over"))
        {
            GetComponent<Rigidbody>().useGravity = true;
            GameManager.Instance.GameLoose(0);
        }
        /// park
        if (col.gameObject.CompareTag("park"))
        {
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            // Disabling this component stops Update and play, but the wait coroutine started next
            // keeps running, since only deactivating the GameObject stops coroutines; wait
            // re-enables the component itself.
            gameObject.GetComponent<Human_Cart>().enabled = false;
            Fader.Instance.FadeIn(1f);
            StartCoroutine(wait());
        }
        if (col.gameObject.CompareTag("park_2"))
        {
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            gameObject.GetComponent<Human_Cart>().enabled = false;
            Fader.Instance.FadeIn(1f);
            StartCoroutine(wait_2());
        }
        /// castle
        if (col.gameObject.CompareTag("castle"))
        {
            // Setting building makes play start Castle from the next Update. can_move, stop_2 and
            // controls_on together hold the cart still on Idle_new while the structure assembles.
            building = true;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            cam_All.SetActive(true);
            Map.SetActive(false);
            can_move = false;
            stop_2 = true;
            GSF_GameController.Instance.CollisionEnter.Invoke();
            gameObject.GetComponent<Animator>().Play("Idle_new");
            controls_on = false;

        }

        if (col.gameObject.CompareTag("castle_2"))
        {
            building_2 = true;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            cam_lvl_8.SetActive(true);
            Map.SetActive(false);
            can_move = false;
            stop_2 = true;
            gameObject.GetComponent<Animator>().Play("Idle_new");
            GSF_GameController.Instance.CollisionEnter.Invoke();
            controls_on = false;

        }

        if (col.gameObject.CompareTag("over"))
        {
            GetComponent<Rigidbody>().useGravity = true;
            GameManager.Instance.GameLoose(0);
        }



    }

     IEnumerator Castle()
    {
        // Timing runs as a 0.5 s wait, then one child every 0.25 s, then 4 s; with 8 children the
        // TaskComplete check comes after 0.5 + 2 + 4 = 6.5 s.
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < castlePart.transform.childCount; i++)
        {
            // Each pass moves a child only a Time.deltaTime fraction of the way to its target, for
            // example 2% at a 0.02 s frame. The coroutines started on later frames add further
            // steps toward the same target.
            castle_org.transform.GetChild(i).position = Vector3.Lerp(castle_org.transform.GetChild(i).position, Castle_Data[i].position, Time.deltaTime);
            castle_org.transform.GetChild(i).rotation = Quaternion.Slerp(castle_org.transform.GetChild(i).rotation, Castle_Data[i].rotation, Time.deltaTime);
            castle_org.transform.GetChild(i).localScale = Vector3.Lerp(castle_org.transform.GetChild(i).localScale, Castle_Data[i].localScale, Time.deltaTime);

            yield return new WaitForSeconds(0.25f);
        }

        yield return new WaitForSeconds(4f);
        // Coroutines started on later frames reach this check after the first one has cleared
        // building, so they skip TaskComplete.
        if (building) GameManager.Instance.TaskComplete();
        // building is cleared only after TaskComplete has been called.
        building = false;
    }

    IEnumerator Castle_2()
    {
        // Uses the same timing and per-index pairing as Castle, with part, part_org and
        // part_detail.
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < part.transform.childCount; i++)
        {
            part_org.transform.GetChild(i).position = Vector3.Lerp(part_org.transform.GetChild(i).position, part_detail[i].position, Time.deltaTime);
            part_org.transform.GetChild(i).rotation = Quaternion.Slerp(part_org.transform.GetChild(i).rotation, part_detail[i].rotation, Time.deltaTime);
            part_org.transform.GetChild(i).localScale = Vector3.Lerp(part_org.transform.GetChild(i).localScale, part_detail[i].localScale, Time.deltaTime);

            yield return new WaitForSeconds(0.25f);
        }

        yield return new WaitForSeconds(4f);
        if (building_2) GameManager.Instance.TaskComplete();
        building_2 = false;
    }



    /// <summary>
    /// Runs 2.5 s behind the fade, swapping block for block_2 while the screen is covered. It then
    /// fades back, restores control and reports the task.
    /// </summary>
    IEnumerator wait()
    {
        gameObject.GetComponent<Animator>().Play("Idle_new");
        yield return new WaitForSeconds(2f);
        block.SetActive(false);
        block_2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Fader.Instance.FadeOut(1f);
        gameObject.GetComponent<Human_Cart>().enabled = true;
        GameManager.Instance.TaskComplete();
    }

    /// <summary>
    /// Works like wait with c_block and c_block_2, but the first pause is 1 s, so it takes 1.5 s in
    /// total.
    /// </summary>
    IEnumerator wait_2()
    {
        gameObject.GetComponent<Animator>().Play("Idle_new");
        yield return new WaitForSeconds(1f);
        c_block.SetActive(false);
        c_block_2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Fader.Instance.FadeOut(1f);
        gameObject.GetComponent<Human_Cart>().enabled = true;
        GameManager.Instance.TaskComplete();
    }

}
