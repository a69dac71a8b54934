/*
 * Plays a shot sound when created. It then removes itself and leaves smoke at its head in three
 * cases: it touches anything not tagged EnemyTank, it comes within 0.4 units of destroyPos on both
 * axes, or five seconds pass. The destroyed flag lets only the first of these spawn smoke.
 */
using UnityEngine;
using System.Collections;

public class SmartBullet : MonoBehaviour
{
    public GameObject smoke;
    public GameObject bulletHead;
    public AudioClip ShootAudio;
    public Vector2 destroyPos;
    bool destroyed;

    void Awake()
    {
        AudioSource.PlayClipAtPoint(ShootAudio, transform.position);
        StartCoroutine(SelfDestructAfter(5f));
    }

    public void IgnoreParentCollider()
    {
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == "EnemyTank") 
        {
            // Turning off contact between this circle and the tank's box keeps the bullet passing
            // through enemy tanks without new trigger calls.
            Physics2D.IgnoreCollision(gameObject.GetComponent<CircleCollider2D>(), target.gameObject.GetComponent<BoxCollider2D>());
        }else
        {
            SelfDestroy();
        }
    }

    void Update()
    {
        // A zero destroyPos means no target point, so the box check is skipped.
        if(destroyPos!=Vector2.zero)
        {
            if(transform.position.x < destroyPos.x+0.4f)
                if (transform.position.x > destroyPos.x - 0.4f)
                    if (transform.position.y < destroyPos.y + 0.4f)
                        if (transform.position.y > destroyPos.y - 0.4f)
                        {
                            SelfDestroy();
                        }
        }
    }

    IEnumerator SelfDestructAfter(float t)
    {
        yield return new WaitForSeconds(t);
        
        SelfDestroy();
    }

    private void SelfDestroy()
    {
        // Destroy waits for the end of the frame, so a second call in the same frame does nothing.
        if (destroyed)
        {
            return;
        }
        destroyed = true;
        Instantiate(smoke, bulletHead.transform.position, transform.rotation);

        GameObject.Destroy(gameObject);
    }
}
