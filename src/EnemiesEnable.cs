/*
 * Activates enemies from a fixed array in order: the first EnemyActiveCount on enable, then one
 * more per destroyed-enemy event, restarting the radar each time.
 */
using UnityEngine;
using System;

public class EnemiesEnable : MonoBehaviour {
    public int EnemyActiveCount;
    public GameObject[] enemies;
    private int EnemyCount;
    // Use this for initialization
    void OnEnable () {
        AceEvents.OnEnemyDestroyed+=NewEnemiesEnable;

        EnemyCount = 0;
        // EnemyActiveCount must not exceed enemies.Length; the loop leaves EnemyCount equal to it.
        while (EnemyCount <= (EnemyActiveCount - 1))
        {
            enemies[EnemyCount].SetActive(true);
            EnemyCount += 1;
        }
	}
    void OnDisable()
    {
        AceEvents.OnEnemyDestroyed -= NewEnemiesEnable;
    }
    public void NewEnemiesEnable(object obj, EventArgs args)
    {
        if (EnemyCount < enemies.Length)
        {
            // A null slot is not skipped, so EnemyCount stays there.
            if (enemies[EnemyCount] != null)
            {
                enemies[EnemyCount].SetActive(true);
                //Radar Restart
                if(AceEvents.RestartRadar!=null)
                AceEvents.RestartRadar(null, null);
                EnemyCount += 1;
            }
        
        }
    }
   
}
