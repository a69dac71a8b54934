/*
 * Moves an enemy tank along its up vector and fires an EnemyBullet copy each bulletDelayTime
 * seconds, both halted while isPaused; each PlayerBullet contact costs one health, and health at
 * or below zero destroys it.
 */
using UnityEngine;

public class EnemyTank : MonoBehaviour
{
    public int tankHealth;
    public float speed;
    public float bulletDelayTime;
    public bool isPaused;
    private float bulletTimer;

    public void SetTankSize(float size)
    {
        transform.localScale = new Vector3(size, size, 1);
    }

    void Update()
    {
        if (!isPaused)
        {
            transform.position += transform.up * speed * Time.deltaTime;
            bulletTimer += Time.deltaTime;
            if (bulletTimer >= bulletDelayTime)
            {
                Instantiate(Resources.Load("EnemyBullet", typeof(GameObject)), transform.position, transform.rotation);
                // Resetting to zero drops any overshoot, so with a 1 s delay a shot comes about
                // every 50 frames of 0.02 s.
                bulletTimer = 0;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == "PlayerBullet")
        {
            tankHealth--;
            if (tankHealth <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
