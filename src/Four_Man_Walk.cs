/*
 * Drives one Rigidbody carrying four Animator objects from the cross-platform move, right, left
 * and back buttons, and turns castle triggers into a stepped assembly of pieces. Update applies
 * force and torque, picks Walk 2, walk_back or Idle_new from the run, stop_3 and stop_2 flags,
 * then calls play. A castle trigger locks the controls and raises a building flag. play then
 * starts the matching coroutine every frame, each coroutine moves the pieces of a target object
 * toward a reference layout collected in Start, and the first to finish reports TaskComplete. An
 * over trigger instead drops the body under gravity and reports a loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Four_Man_Walk : MonoBehaviour
{
    /// <summary>
    /// Every animation change goes to all four of m1 to m4, so each needs an Animator with Walk 2,
    /// walk_back and Idle_new states, and the four stay in step.
    /// </summary>
    public GameObject m1, m2, m3, m4, Map;
    /// <summary>
    /// can_move gates forward movement only; controls_on gates every button and is cleared for good
    /// once any castle trigger is hit.
    /// </summary>
    private bool can_move = true, building_3;
    /// <summary>
    /// stop_3 is false only while back is held; the turn buttons play Walk 2 only when it is true,
    /// so turning while reversing leaves walk_back playing.
    /// </summary>
    private bool stop_3 = true;
    private bool controls_on = true;
    public GameObject cam_lvl_10;
    [Header("Castle Data")]
    public GameObject castlePart;
    /// <summary>
    /// Filled in Start on level 4. Castle treats entry i as the target pose for castle_org's child
    /// i, so the list must start empty for the indices to line up with child positions.
    /// </summary>
    public List<Transform> Castle_Data;
    public GameObject castle_org;
    public GameObject cam_All;

    [Header("Castle Data Level 5")]
    public GameObject castlePart_2;
    public List<Transform> Castle_Data_2;
    public GameObject castle_org_2;

    [Header("Castle Data Level 10")]
    public GameObject part;
    /// <summary>
    /// Filled on every level from part's children, and read by Castle_3 the same way for part_org.
    /// </summary>
    public List<Transform> part_detail;
    public GameObject part_org;





    public GameObject Run, Right, Left, Back;
    public GameObject Hud;

    private bool building;
    /// <summary>
    /// stop_2 is set by each castle trigger and never cleared, so from then on Update forces
    /// Idle_new on all four every frame.
    /// </summary>
    private bool building_2, stop_2;
    /// <summary>
    /// run is set while move or back is held and cleared when either is released; releasing a turn
    /// button reads it to choose between Walk 2 and Idle_new.
    /// </summary>
    private bool run;
    void Start()
    {
        if (GameManager.Instance.CurrentLevel == 4)
        {
            for (int i = 0; i < castlePart.transform.childCount; i++)
            {
                Castle_Data.Add(castlePart.transform.GetChild(i));
            }
        }

        if (GameManager.Instance.CurrentLevel == 5)
        {
            for (int i = 0; i < castlePart_2.transform.childCount; i++)
            {
                Castle_Data_2.Add(castlePart_2.transform.GetChild(i));
            }
        }
        // Unlike the two castle lists, this runs on every level, so part must be assigned in any
        // scene that uses this component.
        for (int i = 0; i < part.transform.childCount; i++)
        {
            part_detail.Add(part.transform.GetChild(i));

        }

    }

    void Update()
    {

        if (CrossPlatformInputManager.GetButton("move") && can_move && controls_on == true)
        {
            m1.gameObject.GetComponent<Animator>().Play("Walk 2");
            m2.gameObject.GetComponent<Animator>().Play("Walk 2");
            m3.gameObject.GetComponent<Animator>().Play("Walk 2");
            m4.gameObject.GetComponent<Animator>().Play("Walk 2");
            // Force is scaled by deltaTime, so at 60 fps each frame pushes about 1000/60 ≈ 16.7
            // units forward in local space; back uses the same amount in reverse.
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * Time.deltaTime * 1000f);
            run = true;
        }
        else if (CrossPlatformInputManager.GetButtonUp("move") && controls_on == true)
        {
            m1.gameObject.GetComponent<Animator>().Play("Idle_new");
            m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            m3.gameObject.GetComponent<Animator>().Play("Idle_new");
            m4.gameObject.GetComponent<Animator>().Play("Idle_new");
            run = false;
        }

        if (stop_2 == true)
        {
            m1.gameObject.GetComponent<Animator>().Play("Idle_new");
            m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            m3.gameObject.GetComponent<Animator>().Play("Idle_new");
            m4.gameObject.GetComponent<Animator>().Play("Idle_new");
        }



        if (CrossPlatformInputManager.GetButton("right") && controls_on == true)
        {
            // Torque is a fixed 10 about local Y for each frame the button is held, with no
            // deltaTime factor; left applies -10.
            GetComponent<Rigidbody>().AddRelativeTorque(0, 10, 0);
            if (stop_3 == true)
            {
                m1.gameObject.GetComponent<Animator>().Play("Walk 2");
                m2.gameObject.GetComponent<Animator>().Play("Walk 2");
                m3.gameObject.GetComponent<Animator>().Play("Walk 2");
                m4.gameObject.GetComponent<Animator>().Play("Walk 2");
            }
        }
        else if (CrossPlatformInputManager.GetButtonUp("right") && controls_on == true)
        {
            if (run == true)
            {
                m1.gameObject.GetComponent<Animator>().Play("Walk 2");
                m2.gameObject.GetComponent<Animator>().Play("Walk 2");
                m3.gameObject.GetComponent<Animator>().Play("Walk 2");
                m4.gameObject.GetComponent<Animator>().Play("Walk 2");
            }
            else
            {
                m1.gameObject.GetComponent<Animator>().Play("Idle_new");
                m2.gameObject.GetComponent<Animator>().Play("Idle_new");
                m3.gameObject.GetComponent<Animator>().Play("Idle_new");
                m4.gameObject.GetComponent<Animator>().Play("Idle_new");
            }

        }
        if (CrossPlatformInputManager.GetButton("left") && controls_on == true)
        {
            if (stop_3 == true)
            {
                m1.gameObject.GetComponent<Animator>().Play("Walk 2");
                m2.gameObject.GetComponent<Animator>().Play("Walk 2");
                m3.gameObject.GetComponent<Animator>().Play("Walk 2");
                m4.gameObject.GetComponent<Animator>().Play("Walk 2");
            }
            GetComponent<Rigidbody>().AddRelativeTorque(0, -10, 0);
        }
        else if (CrossPlatformInputManager.GetButtonUp("left") && controls_on == true)
        {
            if (run == true)
            {
                m1.gameObject.GetComponent<Animator>().Play("Walk 2");
                m2.gameObject.GetComponent<Animator>().Play("Walk 2");
                m3.gameObject.GetComponent<Animator>().Play("Walk 2");
                m4.gameObject.GetComponent<Animator>().Play("Walk 2");
            }
            else
            {
                m1.gameObject.GetComponent<Animator>().Play("Idle_new");
                m2.gameObject.GetComponent<Animator>().Play("Idle_new");
                m3.gameObject.GetComponent<Animator>().Play("Idle_new");
                m4.gameObject.GetComponent<Animator>().Play("Idle_new");
            }
        }
        // The back branch runs after both turn branches, so while back is held its walk_back call
        // is the last animation set in the frame.
        if (CrossPlatformInputManager.GetButton("back") && controls_on == true)
        {
            m1.gameObject.GetComponent<Animator>().Play("walk_back");
            m2.gameObject.GetComponent<Animator>().Play("walk_back");
            m3.gameObject.GetComponent<Animator>().Play("walk_back");
            m4.gameObject.GetComponent<Animator>().Play("walk_back");
            GetComponent<Rigidbody>().AddRelativeForce(-Vector3.forward * Time.deltaTime * 1000f);
            stop_3 = false;
            run = true;
        }
        else if (CrossPlatformInputManager.GetButtonUp("back") && controls_on == true)
        {
            m1.gameObject.GetComponent<Animator>().Play("Idle_new");
            m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            m3.gameObject.GetComponent<Animator>().Play("Idle_new");
            m4.gameObject.GetComponent<Animator>().Play("Idle_new");
            stop_3 = true;
            run = false;
        }
        // Runs every frame, so while a building flag stays true a fresh castle coroutine is started
        // each frame until the first one clears the flag.
        play();
    }

    void play()
    {

        if (building == true)
        {
            StartCoroutine(Castle());
        }

        if (building_2 == true)
        {
            StartCoroutine(Castle_2());
        }

        if (building_3 == true)
        {
            StartCoroutine(Castle_3());
        }


    }

    void OnTriggerEnter(Collider col)
    {
        // Touching an over object turns on gravity for this body and reports a loss through
        // GameLoose(0).
        if (col.gameObject.CompareTag("over"))
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            GameManager.Instance.GameLoose(0);
        }

        // All three castle branches hide the trigger's mesh and minimap marker, hide Map, stop
        // movement and every button, force Idle_new and invoke GSF_GameController's
        // CollisionEnter. They differ only in the building flag they raise, and castle_3 also
        // enables cam_lvl_10.
        if (col.gameObject.CompareTag("castle"))
        {
            building = true;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            Map.SetActive(false);
            can_move = false;
            stop_2 = true;
            GSF_GameController.Instance.CollisionEnter.Invoke();
            m1.gameObject.GetComponent<Animator>().Play("Idle_new");
            m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            m3.gameObject.GetComponent<Animator>().Play("Idle_new");
            m4.gameObject.GetComponent<Animator>().Play("Idle_new");
            controls_on = false;
        }

        if (col.gameObject.CompareTag("castle_2"))
        {
            building_2 = true;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();

            Map.SetActive(false);
            can_move = false;
            stop_2 = true;
            GSF_GameController.Instance.CollisionEnter.Invoke();
            m1.gameObject.GetComponent<Animator>().Play("Idle_new");
            m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            m3.gameObject.GetComponent<Animator>().Play("Idle_new");
            m4.gameObject.GetComponent<Animator>().Play("Idle_new");
            controls_on = false;
        }

        if (col.gameObject.CompareTag("castle_3"))
        {
            building_3 = true;
            // Castle_3 does not enable cam_All as the other two coroutines do, so this is the only
            // camera switch for this sequence.
            cam_lvl_10.SetActive(true);
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();

            Map.SetActive(false);
            can_move = false;
            stop_2 = true;
            GSF_GameController.Instance.CollisionEnter.Invoke();
            m1.gameObject.GetComponent<Animator>().Play("Idle_new");
            m2.gameObject.GetComponent<Animator>().Play("Idle_new");
            m3.gameObject.GetComponent<Animator>().Play("Idle_new");
            m4.gameObject.GetComponent<Animator>().Play("Idle_new");
            controls_on = false;
        }




    }

    /// <summary>
    /// One pass moves castle_org's child i a fraction Time.deltaTime of the way toward
    /// Castle_Data[i] in position, rotation and scale. At 60 fps that is about 1.7% of the gap, so
    /// the visible assembly comes from the many overlapping copies that play starts, each nudging
    /// the pieces again.
    /// </summary>
    IEnumerator Castle()
    {
        cam_All.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // The count comes from castlePart but the writes go to castle_org, so castle_org needs at
        // least as many children. With 8 pieces, the first copy reaches its final check after 0.5
        // + 8 × 0.25 + 4 = 6.5 s.
        for (int i = 0; i < castlePart.transform.childCount; i++)
        {
            castle_org.transform.GetChild(i).position = Vector3.Lerp(castle_org.transform.GetChild(i).position, Castle_Data[i].position, Time.deltaTime);
            castle_org.transform.GetChild(i).rotation = Quaternion.Slerp(castle_org.transform.GetChild(i).rotation, Castle_Data[i].rotation, Time.deltaTime);
            castle_org.transform.GetChild(i).localScale = Vector3.Lerp(castle_org.transform.GetChild(i).localScale, Castle_Data[i].localScale, Time.deltaTime);
            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(4f);
        // The flag is cleared only after about 0.5 s plus the piece waits plus 4 s; of the
        // coroutines started in that time, only the first to get here calls TaskComplete.
        if (building == true) GameManager.Instance.TaskComplete();
        // Copies started later keep running their loops after this and still nudge pieces, but
        // they find the flag false and skip TaskComplete.
        building = false;
    }
    /// <summary>
    /// Same stepping as Castle, for castle_org_2 toward Castle_Data_2 (which only level 5 fills),
    /// with 0.5 s between pieces.
    /// </summary>
    IEnumerator Castle_2()
    {
        cam_All.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < castlePart_2.transform.childCount; i++)
        {
            castle_org_2.transform.GetChild(i).position = Vector3.Lerp(castle_org_2.transform.GetChild(i).position, Castle_Data_2[i].position, Time.deltaTime);
            castle_org_2.transform.GetChild(i).rotation = Quaternion.Slerp(castle_org_2.transform.GetChild(i).rotation, Castle_Data_2[i].rotation, Time.deltaTime);
            castle_org_2.transform.GetChild(i).localScale = Vector3.Lerp(castle_org_2.transform.GetChild(i).localScale, Castle_Data_2[i].localScale, Time.deltaTime);
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(4f);
        if (building_2 == true) GameManager.Instance.TaskComplete();
        building_2 = false;
    }


    /// <summary>
    /// Same stepping for part_org toward part_detail, with 0.7 s per piece and a 5 s tail; with 10
    /// pieces the first copy finishes after 0.5 + 7 + 5 = 12.5 s.
    /// </summary>
    IEnumerator Castle_3()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < part.transform.childCount; i++)
        {
            part_org.transform.GetChild(i).position = Vector3.Lerp(part_org.transform.GetChild(i).position, part_detail[i].position, Time.deltaTime);
            part_org.transform.GetChild(i).rotation = Quaternion.Slerp(part_org.transform.GetChild(i).rotation, part_detail[i].rotation, Time.deltaTime);
            part_org.transform.GetChild(i).localScale = Vector3.Lerp(part_org.transform.GetChild(i).localScale, part_detail[i].localScale, Time.deltaTime);
            yield return new WaitForSeconds(0.7f);
        }
        yield return new WaitForSeconds(5f);
        if (building_3 == true) GameManager.Instance.TaskComplete();
        building_3 = false;
    }
}
