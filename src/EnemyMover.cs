/*
 * Moves an enemy around a looping list of waypoints. Start flattens the waypoints to local height
 * 0; for objects named with "tank" it also drops the body with gravity, lifts the waypoint parent
 * to the tank's height and gives each waypoint temporary physics, which is removed when movement
 * is enabled by a later callback. LateUpdate then turns toward the current waypoint and drives
 * forward.
 */
using UnityEngine;
using System;


public class EnemyMover : MonoBehaviour
{
    public Transform thisTrans;
    public float speed;
    public float turningSpeed;
    public Transform target;
    public Transform[] wayPoints;
    Quaternion directRotation;
    public int ArrayCount;
    public bool canAddRigidBodies;
    public float distance;
    [Range(2, 50)]
    public float nearDistance;
    bool canUpdate;
    // Use this for initialization

    void Start()
    {

        thisTrans = transform;
        if (name.Contains("tank"))
        {
            canAddRigidBodies = true;
            Rigidbody RigidBody = GetComponent<Rigidbody>();
            RigidBody.useGravity = true;
            RigidBody.constraints = RigidbodyConstraints.None;
            RigidBody.constraints = RigidbodyConstraints.FreezeRotation;
            RigidBody.AddForce(Vector3.up * -5000f, ForceMode.Acceleration);

            StartCoroutine(AceHelper.waitThenCallback(2,()=> { RigidBody.constraints =RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition; }));
            Transform ParentWayPoints = wayPoints[0].parent;
            // Assumes every waypoint shares the parent of the first; it is raised 3 units above
            // the tank's local height.
            ParentWayPoints.localPosition = new Vector3(ParentWayPoints.localPosition.x, thisTrans.localPosition.y+3, ParentWayPoints.localPosition.z);
        }
        for (int ii = 0; ii <= wayPoints.Length - 1; ii++)
        {

            wayPoints[ii].localPosition = new Vector3(wayPoints[ii].localPosition.x, 0, wayPoints[ii].localPosition.z);
            wayPoints[ii].name = "wayPoint_" + ii;
            if (canAddRigidBodies)
            {
                BoxCollider boxColl = wayPoints[ii].gameObject.AddComponent<BoxCollider>();
                boxColl.size = Vector3.one;
                Rigidbody RigidBody = wayPoints[ii].gameObject.AddComponent<Rigidbody>();
                RigidBody.constraints = RigidbodyConstraints.FreezeRotation;
                wayPoints[ii].gameObject.layer = 2;

            }
        }

        // Movement waits until this callback runs; it also removes the temporary waypoint
        // colliders and bodies.
        StartCoroutine(AceHelper.waitThenCallback(5, () => { canUpdate = true;

        for (int ii = 0; ii <= wayPoints.Length - 1; ii++)
        {

            wayPoints[ii].name = "wayPoint_" + ii;
            if (canAddRigidBodies)
            {
                Destroy(wayPoints[ii].GetComponent<Collider>());
                Destroy(wayPoints[ii].GetComponent<Rigidbody>());
                

            }
        }
        }));
    }
    void LateUpdate()
    {
        if (!canUpdate)
            return;
        // ArrayCount must be a valid index on entry, since it is used before the wrap check.
        distance = Vector3.Distance(thisTrans.position, wayPoints[ArrayCount].position);
        if (distance <= nearDistance)
        {
            ArrayCount++;
        }

        // Wrapping makes the route loop: with 4 waypoints, reaching index 3 moves to 4 and back to
        // 0.
        if (ArrayCount >= wayPoints.Length)
            ArrayCount = 0;
        Vector3 relativePos = wayPoints[ArrayCount].position - thisTrans.position;
        Quaternion rotation = Quaternion.LookRotation(relativePos);
        thisTrans.rotation = Quaternion.Lerp(thisTrans.rotation, rotation, Time.deltaTime * turningSpeed);
        // Translate moves along the local forward axis: speed 10 at 0.02 s per frame gives 0.2
        // units.
        Vector3 add = Vector3.forward * speed * Time.deltaTime;
        thisTrans.Translate(add);
    }

    void OnDrawGizmos()
    {

        if (wayPoints.Length < 2)
        {
			return;
        }

        // Start Point
        Vector3 prev = wayPoints[0].position;

        for (int ii = 0; ii < wayPoints.Length; ii++)
        {



            Vector3 next = wayPoints[ii].position;


            float mag = (next - prev).magnitude;
            // Red grows with segment length: a 0.25-unit segment gets 0.5.
            Gizmos.color = new Color(mag * 2.0f, 0, 0, 1.0f);
            Gizmos.DrawLine(prev, next);

            prev = next;
        }
    }

}
