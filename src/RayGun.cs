/*
 * Fires a playerBullet once a second at the point a centre-screen ray hits within 100 units on
 * mask. With no hit it aims 100 units ahead of Gun. Each shot also reports the hit result through
 * isEnemyOnSight.
 */
using UnityEngine;
using IxsaRia;

public class RayGun : MonoBehaviour {

    public playerBullet Bullet;
    private float lastTime;
    public Transform Gun;
    public LayerMask mask;
	// Update is called once per frame
	void Update ()
    {
        // lastTime starts at 0, so no shot fires in the first second after load.
        if(Time.timeSinceLevelLoad - lastTime <1)
        {
            return;
        }
    Ray RaycastOrigin = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2,0));
    RaycastHit hit;
     playerBullet _Bullet = Instantiate(Bullet,Gun.position,Gun.rotation);
    bool onSight = Physics.Raycast(RaycastOrigin,out hit,100,mask);
    if (AceEvents.isEnemyOnSight != null)
        AceEvents.isEnemyOnSight(onSight, null);
    if(onSight)
    {
        Debug.DrawLine(RaycastOrigin.origin,hit.point,Color.red,0.1f);
        _Bullet.FireBullet(hit.point);
    }
    else
    {
       _Bullet.FireBullet(Gun.position + Gun.forward*100);
    }


    lastTime = Time.timeSinceLevelLoad;




     
	}
}
