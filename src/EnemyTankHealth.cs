/*
 * Every five to ten seconds, at random, spawns the InvisibleBlock prefab from Resources at this
 * object's position and rotation, then draws a new delay.
 */
using UnityEngine;

public class EnemyTankHealth:MonoBehaviour
{
    public float DirectionChangeTime;
	// Use this for initialization
	void Start ()
    {
        ChangeDirectionChangeTime();
	}
	
	// Update is called once per frame
	void Update ()
    {
        DirectionChangeTime -= Time.deltaTime;

        if (DirectionChangeTime <= 0)
        {
            Instantiate(Resources.Load("InvisibleBlock", typeof(GameObject)), transform.position, transform.rotation);

            ChangeDirectionChangeTime();
        }
	}

    void ChangeDirectionChangeTime()
    {
        // Float Random.Range includes both ends, so any delay from 5 to 10 seconds is possible.
        DirectionChangeTime = Random.Range(5f, 10f);
    }

}
