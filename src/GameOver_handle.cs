/*
 * When this trigger meets a collider tagged over, it disables the saw's Human_Saw component, makes
 * the collider's parent Rigidbody fall under gravity as a non-kinematic body, and reports a loss
 * 0.1 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOver_handle : MonoBehaviour
{

    public GameObject saw;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("over"))
        {
            saw.GetComponent<Human_Saw>().enabled = false;
            col.gameObject.transform.parent.GetComponent<Rigidbody>().useGravity = true;
            col.gameObject.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
            StartCoroutine(wait());
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.1f);
        GameManager.Instance.GameLoose(0);
    }
}
