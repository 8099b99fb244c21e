using UnityEngine;

/// <summary>
/// Plays the AI cart animations each frame; the horse part runs only on levels 2 and 9, and the
/// wheeled run part runs on every level, since running is never cleared.
/// </summary>
public class Horse_AI : MonoBehaviour
{

    private bool parked;
    public GameObject w1, w2;
    [Header("Elephant_Cart")]
    public GameObject w_1, w_2, w_3, w_4;
    private bool check_4;
    [Header("Horse_Cart")]
    private bool walking = true, running = true;

    void Start()
    {

    }

    void Update()
    {
        if (GameManager.Instance.CurrentLevel == 2 || GameManager.Instance.CurrentLevel == 9)
        {
            if (walking == true)
            {
                gameObject.GetComponent<Animator>().Play("Horse_Walk");
                w1.gameObject.GetComponent<ObjectRotator>().enabled = true;
                w2.gameObject.GetComponent<ObjectRotator>().enabled = true;
            }


            if (parked == true)
            {
                gameObject.GetComponent<Animator>().Play("Horse_Idle");
                w1.gameObject.GetComponent<ObjectRotator>().enabled = false;
                w2.gameObject.GetComponent<ObjectRotator>().enabled = false;
            }
        }

        // w_1 to w_4 must be assigned on every level, since this branch does not check the level.
        if (running == true)
        {
            gameObject.GetComponent<Animator>().Play("Run");
            w_1.gameObject.GetComponent<ObjectRotator>().enabled = true;
            w_2.gameObject.GetComponent<ObjectRotator>().enabled = true;
            w_3.gameObject.GetComponent<ObjectRotator>().enabled = true;
            w_4.gameObject.GetComponent<ObjectRotator>().enabled = true;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Stops the spline follower at the park trigger and swaps to idle; walking is cleared so
        // the walk branch no longer overrides the idle pose.
        if (col.gameObject.CompareTag("park"))
        {
            gameObject.GetComponent<SWS.splineMove>().Pause(0f);
            walking = false;
            parked = true;

        }
    }
}
