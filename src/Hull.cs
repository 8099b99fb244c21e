/*
 * Counts distinct objects tagged patch that enter this trigger, and reports TaskComplete when the
 * eighteenth new one arrives. Each new patch has its first child activated; after 1 s its mesh is
 * hidden, and after another second that child's ParticleSystem is stopped. The patch list keeps
 * repeats from counting twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hull : MonoBehaviour {

    public List<GameObject> patch;
    int i;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("patch") && !patch.Contains(col.gameObject))
        {
            col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            StartCoroutine(wait(col));
            patch.Add(col.gameObject);
            i ++;
            if (i == 18)
            {
                GameManager.Instance.TaskComplete();
            }
        }
    }

    IEnumerator wait (Collider target)
    {
        yield return new WaitForSeconds(1f);
        target.gameObject.GetComponent<MeshRenderer>().enabled = false;
        yield return new WaitForSeconds(1f);
        target.gameObject.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();

    }
}
