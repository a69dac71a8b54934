/*
 * Circles its parent, which must exist, at 240 degrees per second and spawns smoke on every
 * trigger contact, marking it special when specialBullet is set.
 */
using UnityEngine;

public class TerminatorBlackBall : MonoBehaviour {

    public GameObject smoke;

    public bool specialBullet;

	void Awake() 
	{

	}

    void Update()
    {
        transform.RotateAround(transform.parent.position, new Vector3(0, 0, 0.1f), 240 * Time.deltaTime);
    }

	void OnTriggerEnter2D(Collider2D target) 
	{
        GameObject smokeExplosion = Instantiate(smoke, transform.position, transform.rotation) as GameObject;

        if (specialBullet)
        {
            smokeExplosion.GetComponent<Smoke>().specialSmoke = true;
        }

	}
}
