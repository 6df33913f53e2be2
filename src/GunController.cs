/*
 * Fires an enemy's guns from pooled objects. Each Fire call first picks the muzzle set for
 * currentGunType, then, if its own cooldown has passed, takes one pooled object per muzzle;
 * bullets get a small random yaw and optional aim at the player, missiles are placed at the muzzle
 * and launched. Bullets and missiles keep separate timers based on time since the level loaded.
 */
using UnityEngine;

    public class GunController : MonoBehaviour {
        public PoolManager BulletPool;
        public PoolManager MissilePool;
    public Transform[] singleGunlocation,DoubleGunlocation, TripleGunlocation, QuadrapleGunlocation;
    [Range(0.1f,4)]
    public float timeBetweenEachFiring;
    public GunType currentGunType;
	Color bulletColor;
	public float bulletSpeed;
	
    Transform[] currentGunLocations;
    [Range(0.1f, 4)]
    public float timeBetweenEachFiringMissile;
    float currentMissileTime;
    float currentFireTime;
  	public Transform PlayerTransfrom;
    // Use this for initialization
    void OnEnable()
    {
          BulletPool = GameObject.FindGameObjectWithTag("EnemyBulletPool").GetComponent<PoolManager>();
          MissilePool = GameObject.FindGameObjectWithTag("EnemyMissilePool").GetComponent<PoolManager>();
          GameObject[] MissileArray= GameObject.FindGameObjectsWithTag("EnemyMissilePool");
          // Replaced by a random pick among all tagged missile pools; integer Random.Range
          // excludes the upper bound, keeping the index in range.
          MissilePool = MissileArray[UnityEngine.Random.Range(0,MissileArray.Length)].GetComponent<PoolManager>();
    }

    public void FireBullets()
    {
        if (BulletPool == null)
            return;
        ChangeBulletPosition();
        // Example: with timeBetweenEachFiring 0.5 and a last shot at 10.0 s, the next volley can
        // leave after 10.5 s.
        if (Time.timeSinceLevelLoad - currentFireTime > timeBetweenEachFiring)
        {

            foreach (Transform gunLocations in currentGunLocations)
            {
                GameObject bullet = BulletPool.GetBulletObject();
                if (bullet == null)
                    return;
                else
                {

                    // Keeps pitch, randomises yaw within 2 degrees either side and zeroes roll on
                    // the muzzle itself, not only this bullet.
                    gunLocations.localEulerAngles = new Vector3(gunLocations.localEulerAngles.x, UnityEngine.Random.Range(-2f, 2f), 0);
                    BulletController bulletController = bullet.GetComponent<BulletController>();
                    bulletController.goBullet(gunLocations.position, gunLocations.rotation, BulletStates.movement, bulletSpeed);
                    // The timer resets only when a bullet is actually taken, so a volley that gets
                    // none retries on the next call.
                    currentFireTime = Time.timeSinceLevelLoad;
                    if (PlayerTransfrom)
                        bullet.transform.LookAt(PlayerTransfrom);
                }
            }

        }


    }

  
    public void FireMissile()
    {
        if (MissilePool == null)
            return;
        ChangeBulletPosition();
        // Unlike bullets, the missile timer is set after the loop, so an empty pool returning
        // early leaves it unchanged.
        if (Time.timeSinceLevelLoad - currentMissileTime > timeBetweenEachFiringMissile)
        {
            foreach (Transform gunLocations in currentGunLocations)
            {

                GameObject missile = MissilePool.GetBulletObject();
                if (missile == null)
                    return;
                else
                {
                    missile.SetActive(true);
                    missile.transform.position = gunLocations.position;
                    missile.transform.rotation = gunLocations.rotation;
                    EnemyMissileController missileController = missile.GetComponent<EnemyMissileController>();
                    missileController.StartMissile();
                    
                }
            }
            currentMissileTime = Time.timeSinceLevelLoad;
        }
    }

    /// <summary>
    /// An unlisted gun type keeps the previous muzzle array.
    /// </summary>
    void ChangeBulletPosition()
    {
        switch(currentGunType)
        {
            case GunType.single:
                currentGunLocations = singleGunlocation;
                break;
            case GunType.Dual:
                currentGunLocations = DoubleGunlocation;
                break;
            case GunType.triple:
                currentGunLocations = TripleGunlocation;
                break;
            case GunType.Quad:
                currentGunLocations = QuadrapleGunlocation;
                break;
        }
    }
    
}
