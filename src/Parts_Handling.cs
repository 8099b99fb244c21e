/*
 * Start prepares the camera and control objects for the current level by switching scene objects
 * on or off, and Update does nothing. Each level from 1 to 10 has its own branch; any other level
 * number changes nothing and leaves every object as the scene set it.
 */
using UnityEngine;
using DG.Tweening;


public class Parts_Handling : MonoBehaviour

{

    public GameObject Map;
    public GameObject hull_part;


    public GameObject Cam_main_orbit, Main_cam;
    public GameObject pad;
    public GameObject Run, Left, Right, Back;

   

    void Start()
    {
        // Branches only switch the listed objects on or off, and anything not named keeps its
        // scene state; for example, Map stays as set on level 1, and Back stays as set on level 4.
        if (GameManager.Instance.CurrentLevel == 1)
        {
            Cam_main_orbit.SetActive(true);
            Back.SetActive(true);
        }
        if(GameManager.Instance.CurrentLevel == 2)
        {
            Cam_main_orbit.SetActive(true);
            Map.SetActive(true);
            Back.SetActive(true);

        }
        if (GameManager.Instance.CurrentLevel == 3)
        {
            Cam_main_orbit.SetActive(true);
            Map.SetActive(true);
            Back.SetActive(true);

        }
        if (GameManager.Instance.CurrentLevel == 4)
        {
            Cam_main_orbit.SetActive(true);
            Map.SetActive(true);
           

        }
        if (GameManager.Instance.CurrentLevel == 5)
        {
            Cam_main_orbit.SetActive(true);
            Map.SetActive(true);
            Back.SetActive(true);

        }
        // Level 6 keeps the orbit camera but hides hull_part, Map, Right and Left.
        if (GameManager.Instance.CurrentLevel == 6)
        {
            Cam_main_orbit.SetActive(true);
            hull_part.SetActive(false);
            Right.SetActive(false);
            Left.SetActive(false);
            Map.SetActive(false);
        }
        // Level 7 is the only branch that uses Main_cam instead of Cam_main_orbit, and it hides
        // pad, Run, Right and Left.
        if (GameManager.Instance.CurrentLevel == 7)
        {
            Main_cam.SetActive(true);
            pad.SetActive(false);
            Run.SetActive(false);
            Right.SetActive(false);
            Left.SetActive(false);
        }
        if (GameManager.Instance.CurrentLevel == 8)
        {
            Cam_main_orbit.SetActive(true);
            Map.SetActive(true);
            Back.SetActive(true);

        }
        if (GameManager.Instance.CurrentLevel == 9)
        {
            Cam_main_orbit.SetActive(true);
            Map.SetActive(true);
            Back.SetActive(true);

        }
        if (GameManager.Instance.CurrentLevel == 10)
        {
            Cam_main_orbit.SetActive(true);
            Map.SetActive(true);
            Back.SetActive(true);

        }


    }

    // Update is called once per frame
    void Update()
    {
    }
}
