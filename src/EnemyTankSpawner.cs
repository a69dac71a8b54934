/*
 * Spawns enemy tanks from this object's position, either from the assigned prefab or from the
 * EnemyTank prefab in Resources, while keeping a budget of tanks left to play. Update drops
 * destroyed tanks from the list, which lowers the budget and the shared lives count, and spawns a
 * tank when the spawn conditions allow it. FixedUpdate counts down pauseTime and sets pauseTank,
 * and Update turns that flag into one pause or resume call across all listed tanks.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyTankSpawner : MonoBehaviour
{
    public int inGameMaxTank = 10;
    public int maxTank = 2;
    public GameObject enemyTankPrefab;
    public int enemyTankHealth=1;
    public float size=1f;
    public float tankSpeed = 2f;

    public bool pauseTank;
    public bool pauseTankActivated;
    public float pauseTime = 0f;

    private float timeCounter;
    private List<GameObject> tankList = new List<GameObject>();

    private InGameManager inGameManager;
    

    void Start () 
	{
        // The static lives count grows by this spawner's whole budget at start and drops by one
        // for each tank that dies.
        InGameManager.enemyLivesCount += inGameMaxTank;
        inGameManager = FindObjectOfType<InGameManager>();
    }
	
	void FixedUpdate () 
	{
        // pauseTank stays true while pauseTime is zero or more; FixedUpdate's deltaTime is the
        // fixed step, so setting pauseTime to 3 pauses for about three seconds.
        if (pauseTime >= 0)
        {
            pauseTank = true;
            pauseTime -= Time.deltaTime;
        }
        else if (pauseTime <= 0)
        {
            pauseTank = false;
        }
    }

    void Update()
    {
        UpdateEnemyTankList();
        timeCounter += Time.deltaTime;
        // Both branches need three seconds since the last spawn or death; with inGameMaxTank at 1
        // the first branch refuses, and the second spawns that last tank only once no tank is
        // alive.
        if (tankList.Count < maxTank && timeCounter > 3f && inGameMaxTank > 1)
        {
            SpawnEnemyTank(enemyTankHealth);
        }else
            if (tankList.Count == 0 && timeCounter > 3f && inGameMaxTank > 0)
        {
            SpawnEnemyTank(enemyTankHealth);
        }

        if (pauseTank && !pauseTankActivated)
        {
            PauseEnemyTank();
        }

        if (!pauseTank && pauseTankActivated)
        {
            ResumeEnemyTank();
        }
    }

    void SpawnEnemyTank(int health)
    {
        GameObject enemyTank;

        if (enemyTankPrefab != null)
        {
            enemyTank = Instantiate(enemyTankPrefab, transform.position, transform.rotation) as GameObject;
        }
        else            
        {
            enemyTank = Instantiate(Resources.Load("EnemyTank", typeof(GameObject)), transform.position, transform.rotation) as GameObject;
        }

        enemyTank.GetComponent<EnemyTank>().tankHealth = health;
        enemyTank.GetComponent<EnemyTank>().speed = tankSpeed;
        // With the default speed of 2 the delay is 1 second, so faster tanks get shorter delays.
        enemyTank.GetComponent<EnemyTank>().bulletDelayTime = 2/tankSpeed;
        enemyTank.GetComponent<EnemyTank>().SetTankSize(size);
        tankList.Add(enemyTank);

        // A tank spawned during a pause starts paused, because PauseEnemyTank runs only once per
        // pause.
        if(pauseTank)
        {
            enemyTank.GetComponent<EnemyTank>().isPaused = true;
        }

        // Resetting the counter keeps each later spawn at least three seconds after this one.
        timeCounter = 0;
    }

    void UpdateEnemyTankList()
    {
        // Goes through the tank list
        for (var i = tankList.Count - 1; i > -1; i--)
        {
            // Unity makes a destroyed GameObject compare equal to null, so tanks destroyed
            // elsewhere are found here; walking backwards keeps RemoveAt from skipping entries.
            if (tankList[i] == null)
            {
                // If there is a null element, remove it from the tank list
                tankList.RemoveAt(i);
                // A death also restarts the counter, so a replacement waits three seconds.
                timeCounter = 0;
                
                if(inGameMaxTank>0)
                {
                    inGameMaxTank--;
                    InGameManager.enemyLivesCount--;
                }
            }
        }
    }

    void PauseEnemyTank()
    {
        foreach(GameObject tank in tankList)
        {
            tank.GetComponent<EnemyTank>().isPaused = true;
            // The flag is set only inside the loop, so with no tanks listed it stays false and the
            // pause is tried again next frame.
            pauseTankActivated = true;
        }
    }

    void ResumeEnemyTank()
    {
        foreach(GameObject tank in tankList)
        {
            tank.GetComponent<EnemyTank>().isPaused = false;
            pauseTankActivated = false;
        }
    }
}
