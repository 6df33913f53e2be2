/*
 * Pooled homing missile: StartMissile makes the body physical, gives it a push, schedules a timed
 * self-reset and, after fuseDelay, looks for the nearest visible tagged object ahead. FixedUpdate
 * then steers toward that target, or keeps thrusting forward if none was found. ResetMissile
 * raises a hit or self-explode event once per launch and parks the object inactive at the origin
 * for reuse.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemyMissileController : MonoBehaviour
{

    public static EventHandler OnEnemyMissileHit;
    public static EventHandler OnEnemyMissileSelfExplode;
    public Rigidbody homingMissile;
    public float missileVelocity = 100;
    public float turn = 20;
    public float startForce = 100;
    public float fuseDelay;
    public Transform target;
    public string TargetTagName = "Player";
    public float lifeTime = 5;
    Vector3 offset;
    float distance;
    bool autoTarget = true, isParticlePalyed;
    Transform[] children;
    Collision infoCollision;

    void OnEnable()
    {
        homingMissile.isKinematic = true;
        offset = Vector3.up * 2;
        children = GetComponentsInChildren<Transform>();
    }

	public void StartMissile()
    {

        autoTarget = false;
        infoCollision = null;
        target = null;
        homingMissile.isKinematic = false;
        homingMissile.ResetInertiaTensor();
        StartCoroutine(FindTarget(TargetTagName));
        // Lifetime is randomised between lifeTime and lifeTime+2 seconds, e.g. 5 to 7 by default.
        Invoke("ResetMissile",UnityEngine.Random.Range(lifeTime , lifeTime+2));
        homingMissile.AddForce(transform.forward * startForce);
        isParticlePalyed = false;

	}
   /// <summary>
   /// Until FindTarget finishes, target is null and autoTarget false, so only the launch impulse
   /// moves the missile.
   /// </summary>
   void FixedUpdate()
    {

        if (homingMissile == null)
            return;
        if (target != null)
        {

            homingMissile.velocity = transform.forward * missileVelocity;
            Quaternion targetRotation = Quaternion.LookRotation(target.position + offset - transform.position);
            // Turns at most turn degrees per physics step toward a point 2 units above the target.
            homingMissile.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, turn));
        }
        else if (autoTarget)
        {
            homingMissile.AddForce(transform.forward * 1000);

        }
    }
    IEnumerator FindTarget(string targetName)
    {
        yield return new WaitForSeconds(fuseDelay);
        distance = Mathf.Infinity;

        foreach(GameObject targetArr in GameObject.FindGameObjectsWithTag(TargetTagName))
        {
            // direction points from the candidate to the missile, so an angle over 90 degrees
            // means the candidate is in front.
            Vector3 direction = transform.position - targetArr.transform.position;
            float angle = Vector3.Angle(transform.forward, direction);
            if (angle > 90 && angle < 270)
            {

                float distDistance = (targetArr.transform.position - transform.position).sqrMagnitude;
                if (distDistance < distance && getVisiblity(targetArr))
                {
                    distance = distDistance;
                    target = targetArr.transform;

                }
            }
        }
        // No visible candidate ahead switches FixedUpdate to straight thrust.
        if (target == null)
        {
            autoTarget = true;
        }
    }
    bool getVisiblity(GameObject obj)
    {
        bool isVisble=false;
        Renderer[] rendArr = obj.GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in rendArr)
        {
            if (rend.isVisible)
                isVisble = true;
        }
        return isVisble;
    }

   /// <summary>
   /// A player hit keeps the collision so ResetMissile can report its first contact point; terrain,
   /// water and destructible hits report the missile's position instead.
   /// </summary>
   void OnCollisionEnter(Collision Hit)
    {
        if (Hit.collider.tag.Contains("Player"))
        {
            infoCollision = Hit;
            ResetMissile();
        }
        if (Hit.collider.tag.Contains("Terrain") || Hit.collider.tag.Contains("Water"))
        {
            infoCollision = null;
            ResetMissile();
        }
        else if (Hit.collider.tag.Contains("DestructibleObjects"))
        {
            infoCollision = null;
            ResetMissile();
        }
    }
    public void ResetMissile()
    {
        if (IsInvoking("ResetMissile"))
            CancelInvoke("ResetMissile");
        // The self-explode event also needs a hit subscriber, and isParticlePalyed stops a second
        // report before the next launch.
        if (OnEnemyMissileHit != null&&!isParticlePalyed)
        {
            if (infoCollision != null)
                OnEnemyMissileHit(infoCollision.contacts[0].point, null);
            else if (OnEnemyMissileSelfExplode != null)
                OnEnemyMissileSelfExplode(transform.position, null);

            isParticlePalyed = true;
        }
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
        gameObject.SetActive(false);

    }
    /// <summary>
    /// The list includes this object's own transform, so false would also hide the missile.
    /// </summary>
    private void SetChildrenVisiblity(bool state)
    {
        foreach (Transform child in children)
        {
            child.gameObject.SetActive(state);
        }
    }


}
