/*
 * Keeps this object behind target at distance each LateUpdate, easing its yaw and height toward
 * the target's and then looking at the target.
 */
using UnityEngine;


public class SmoothFollow : MonoBehaviour {

    [SerializeField]
	public Transform target;
	[SerializeField]
    float rotationDamping;
	[SerializeField]
    float heightDamping;
	[SerializeField]
	float distance = 10.0f;
	[SerializeField]
	float height = 5.0f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
	    if (!target)
	        return;

	    float wantedRotationAngle = target.eulerAngles.y;

        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;

        float currentHeight = transform.position.y;

        // Damping times deltaTime is the lerp fraction. For example, damping 3 at 60 fps closes 5%
        // of the remaining angle each frame.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle,  rotationDamping* Time.deltaTime);

        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);


        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);



        transform.position = target.position;
        // Moves distance units back along the eased yaw only, so the target's pitch and roll are
        // ignored. Height is then replaced below.
        transform.position -= currentRotation * Vector3.forward * distance;


        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        transform.LookAt(target);
	}
}
