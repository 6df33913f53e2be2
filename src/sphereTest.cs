/*
 * Each frame, logs the name of every collider overlapping a sphere of radius centred radius units
 * ahead, so the sphere's back edge touches this object.
 */
using UnityEngine;

public class sphereTest : MonoBehaviour {

     public int radius = 45;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        Collider[] hitColliders = Physics.OverlapSphere(transform.position + (transform.forward * radius),radius);
        int i = 0;
        while (i < hitColliders.Length) {
            Debug.Log("we got "+hitColliders[i].name);
            i++;
        }


	}
    void OnDrawGizmosSelected() {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position + (transform.forward * radius),radius);
    }
}
