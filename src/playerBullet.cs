using UnityEngine;

namespace IxsaRia
{
    /// <summary>
    /// The player's bullet: flies to the point it is fired at and is destroyed there, or on a hit,
    /// where what it hits loses health if it has a HealthController.
    /// </summary>
    public class playerBullet : MonoBehaviour
    {
        public float speed = 150;
        Vector3 target;
        bool isFired;

        public void FireBullet(Vector3 targetPoint)
        {
            target = targetPoint;
            isFired = true;
            transform.LookAt(target);
        }

        void Update()
        {
            if (!isFired)
                return;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (transform.position == target)
                Destroy(gameObject);
        }

        void OnCollisionEnter(Collision Hit)
        {
            HealthController health = Hit.collider.GetComponent<HealthController>();
            if (health)
                health.DecreaseHealthForPlayerBullet();
            isFired = false;
            Destroy(gameObject);
        }
    }
}
