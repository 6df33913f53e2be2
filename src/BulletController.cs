using UnityEngine;

/// <summary>
/// A pooled enemy bullet: flies forward while in the movement state and goes back to the pool
/// (inactive) on a hit or after lifeTime seconds.
/// </summary>
public class BulletController : MonoBehaviour
{
    public BulletStates currentBulletState = BulletStates.Reset;
    public float speed;
    public float lifeTime = 3;

    public void goBullet(Vector3 position, Quaternion rotation, BulletStates state, float bulletSpeed)
    {
        gameObject.SetActive(true);
        transform.position = position;
        transform.rotation = rotation;
        currentBulletState = state;
        speed = bulletSpeed;
        CancelInvoke();
        Invoke("ResetBullet", lifeTime);
    }

    void Update()
    {
        if (currentBulletState == BulletStates.movement)
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    void OnCollisionEnter(Collision Hit)
    {
        ResetBullet();
    }

    void ResetBullet()
    {
        CancelInvoke();
        currentBulletState = BulletStates.Reset;
        gameObject.SetActive(false);
    }
}
