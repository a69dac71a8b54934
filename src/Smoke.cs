/*
 * Destroys its object once lifeTime, 0.5 s by default, has counted down to zero.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{
    public bool specialSmoke;
    public float lifeTime = 0.5f;

    void Update()
    {
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0)
        {
            Destroy(gameObject);
        }
    }
}
