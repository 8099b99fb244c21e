/*
 * Moves a pair of characters from on-screen buttons and counts the trees they touch toward a level
 * goal. Update translates the body along its local right axis and applies turning torque, leaving
 * the Rigidbody non-kinematic only while a button is held, and plays matching animations on m1 and
 * m2. On level 1, Start runs talk, an intro that shows two messages in turn, then hands control
 * back and starts the AI player's spline movement. OnTriggerEnter frees each touched tree to fall;
 * after a delay, it gives the tree's first two children colliders and untags it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SWS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Human_Saw : MonoBehaviour
{

    public GameObject m1, m2;
    

    public Button right, left;

    public GameObject p1, p2;

    public GameObject cam_lvl_1;
    public GameObject t1, t2, Hud, AI_Player;
    public GameObject UI_Part;

   /// <summary>
   /// count and i both grow by one per tree trigger, but only i decides completion.
   /// </summary>
   public List<GameObject> count;
    int i;

    bool run;

    private void Start()
    {
        if(GameManager.Instance.CurrentLevel == 1)
        {
            Hud.SetActive(false);
            // talk takes about 11.5 s: 0.5 s before t1, 5 s each for t1 and t2, then the HUD, UI
            // and AI movement return, followed by a final 1 s wait.
            StartCoroutine(talk());
        }
        
        rg = GetComponent<Rigidbody>();
    }

    IEnumerator talk()
    {
        p1.SetActive(true);
        p2.SetActive(true);
        UI_Part.SetActive(false);
        cam_lvl_1.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        t1.SetActive(true);
        yield return new WaitForSeconds(5f);
        t1.SetActive(false);
        t2.SetActive(true);
        yield return new WaitForSeconds(5f);
        Hud.SetActive(true);
        t2.SetActive(false);
        cam_lvl_1.SetActive(false);
        UI_Part.SetActive(true);
        AI_Player.gameObject.GetComponent<splineMove>().enabled = true;
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// stop_3 is false while back is held, so pressing right or left does not replace walk_back
    /// with Walk 2.
    /// </summary>
    bool stop_3 = true;

    // Update is called once per frame
    void Update()
    {
        if (CrossPlatformInputManager.GetButton("move")  )
        {
            m1.gameObject.GetComponent<Animator>().Play("Walk 2");
            m2.gameObject.GetComponent<Animator>().Play("Walk 2");
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            // Translate moves the body at one unit per second along local right, whatever the
            // Rigidbody's state.
            transform.Translate(Vector3.right*Time.deltaTime);
            run = true;
        }
        else if (CrossPlatformInputManager.GetButtonUp("move"))
        {
            m1.gameObject.GetComponent<Animator>().Play("Idle_new");
            m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            run = false;
        }

        if (CrossPlatformInputManager.GetButton("right") )
        {
     
            transform.GetComponent<Rigidbody>().AddRelativeTorque(0, 1, 0);
            if (stop_3)
            {
                m1.gameObject.GetComponent<Animator>().Play("Walk 2");
                m2.gameObject.GetComponent<Animator>().Play("Walk 2");
            }
            gameObject.GetComponent<Rigidbody>().isKinematic = false;

        }
        else if (CrossPlatformInputManager.GetButtonUp("right"))
        {

            // Releasing right sets isKinematic even if move is still held; the move branch clears
            // it again on the next frame.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            if (run)
            {
                m1.gameObject.GetComponent<Animator>().Play("Walk 2");
                m2.gameObject.GetComponent<Animator>().Play("Walk 2");
            }
            else
            {
                m1.gameObject.GetComponent<Animator>().Play("Idle_new");
                m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            }
        }
        if (CrossPlatformInputManager.GetButton("left"))
        {
            if (stop_3)
            {
                m1.gameObject.GetComponent<Animator>().Play("Walk 2");
                m2.gameObject.GetComponent<Animator>().Play("Walk 2");
            }
            transform.GetComponent<Rigidbody>().AddRelativeTorque(0, -1, 0);
            gameObject.GetComponent<Rigidbody>().isKinematic = false;

        }
        else if (CrossPlatformInputManager.GetButtonUp("left"))
        {
            if (run)
            {
                m1.gameObject.GetComponent<Animator>().Play("Walk 2");
                m2.gameObject.GetComponent<Animator>().Play("Walk 2");
            }
            else
            {
                m1.gameObject.GetComponent<Animator>().Play("Idle_new");
                m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            }
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }

        if (CrossPlatformInputManager.GetButton("back"))
        {
            m1.gameObject.GetComponent<Animator>().Play("walk_back");
            m2.gameObject.GetComponent<Animator>().Play("walk_back");
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            stop_3 = false;
            transform.Translate(-Vector3.right * Time.deltaTime);
            run = true;
        }
        else if (CrossPlatformInputManager.GetButtonUp("back"))
        {
            m1.gameObject.GetComponent<Animator>().Play("Idle_new");
            m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            stop_3 = true;
            run = false;
        }
    }


    Rigidbody rg;


    /// <summary>
    /// A tree becomes solid and non-kinematic so it can fall. TaskComplete is called when the
    /// count i reaches 6.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
            if (col.gameObject.CompareTag("tree"))
            {
                // The tree must carry a BoxCollider and a Rigidbody. The collider is passed to
                // wait so the delayed step can reach the same object.
                col.gameObject.GetComponent<BoxCollider>().isTrigger = false;
                col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            StartCoroutine(wait(col));
            count.Add(col.gameObject);
            i = i + 1;
            // Because this tests for equality, TaskComplete runs once, on the sixth tree; later
            // trees only raise i further.
            if (i == 6)
            {
                m1.gameObject.GetComponent<Animator>().Play("Idle_new");
                m2.gameObject.GetComponent<Animator>().Play("Idle_new");
                GameManager.Instance.TaskComplete();
            }

        }

    }

    /// <summary>
    /// After 0.5 s, adds a BoxCollider to child 0 and a MeshCollider to child 1, so a tree needs at
    /// least two children. Untagging stops the tree branch from matching this object again.
    /// </summary>
    IEnumerator wait(Collider temp)
    {
        yield return new WaitForSeconds(0.5f);
        temp.gameObject.transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
        temp.gameObject.transform.GetChild(1).gameObject.AddComponent<MeshCollider>();
        temp.gameObject.tag = "Untagged";
    }
}
