/*
 * Tests enemy scripts on a scene the constructor empties, which xUnit does before each test. There
 * is no physics, so Hit calls OnTriggerEnter2D on the target's object directly, passing a collider
 * on a new object with the given tag. Kill adds two PlayerBullet hits and two frames, after which
 * the deferred destroy has taken effect. Times are covered with RunFrames in 0.02 s frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    public EnemyTests()
    {
        Engine.Clear();
    }

    static EnemyTank[] Tanks()
    {
        return Object.FindObjectsOfType<EnemyTank>();
    }

    static void Hit(Component target, string tag)
    {
        GameObject bullet = new GameObject("Bullet") { tag = tag };
        target.gameObject.SendMessage("OnTriggerEnter2D", bullet.AddComponent<BoxCollider2D>());
    }

    /// <summary>
    /// Two hits bring health 2 to 0; a tank with more health would survive.
    /// </summary>
    static void Kill(EnemyTank tank)
    {
        Hit(tank, "PlayerBullet");
        Hit(tank, "PlayerBullet");
        Engine.Frame(0.02f);
        Engine.Frame(0.02f);
    }

    [Fact]
    public void J9_SpawnerSendsTanksUpToItsMaximumCountsThemDownAndPausesThem()
    {
        InGameManager.enemyLivesCount = 1;
        EnemyTankSpawner spawner = new GameObject("EnemyTankSpawner").AddComponent<EnemyTankSpawner>();
        spawner.inGameMaxTank = 3;
        spawner.enemyTankHealth = 2;
        spawner.size = 1.5f;
        spawner.tankSpeed = 4;

        Scenes.RunFrames(3.1f);
        EnemyTank first = Assert.Single(Tanks());
        Assert.Equal((4, 2, 4f, 0.5f, 1.5f), (InGameManager.enemyLivesCount, first.tankHealth, first.speed, first.bulletDelayTime, first.transform.localScale.x));
        Scenes.RunFrames(6.2f);
        Assert.Equal(2, Tanks().Length);

        // Setting pauseTime is expected to pause every live tank within one frame; counting from
        // here the tanks are still paused about 3.16 s later and moving again about 5.16 s later.
        spawner.pauseTime = 5;
        Engine.Frame(0.02f);
        Assert.All(Tanks(), t => Assert.True(t.isPaused));
        Kill(first);
        // Each kill is expected to lower the lives count and the spawner's maximum by one, here 4
        // to 3 and 3 to 2.
        Assert.Equal((1, 3, 2), (Tanks().Length, InGameManager.enemyLivesCount, spawner.inGameMaxTank));
        Scenes.RunFrames(3.1f);
        Assert.Equal(2, Tanks().Length);
        Assert.All(Tanks(), t => Assert.True(t.isPaused));
        Scenes.RunFrames(2);
        Assert.All(Tanks(), t => Assert.False(t.isPaused));

        Kill(Tanks()[0]);
        Scenes.RunFrames(3.1f);
        Assert.Single(Tanks());
        Kill(Tanks()[0]);
        Scenes.RunFrames(3.1f);
        Assert.Equal((0, 1), (Tanks().Length, InGameManager.enemyLivesCount));
    }

    [Fact]
    public void EnemyTankMovesAndFiresUnlessPausedAndOnlyPlayerBulletsHurtIt()
    {
        EnemyTank tank = new GameObject("EnemyTank").AddComponent<EnemyTank>();
        tank.transform.rotation = Quaternion.Euler(0, 0, 180);
        tank.speed = 2;
        tank.bulletDelayTime = 1;
        tank.tankHealth = 2;

        // Facing down at speed 2 for about 51 frames gives y about -2.04, which passes a check at
        // one decimal; the 1 s bullet delay allows one shot in that time.
        Scenes.RunFrames(1.01f);
        Assert.Equal(-2f, tank.transform.position.y, 1);
        Assert.Single(LevelTests.Named("EnemyBullet(Clone)"));
        tank.isPaused = true;
        Scenes.RunFrames(2);
        Assert.Equal(-2f, tank.transform.position.y, 1);
        Assert.Single(LevelTests.Named("EnemyBullet(Clone)"));

        // Only the PlayerBullet hit should count, taking health from 2 to 1.
        Hit(tank, "EnemyBullet");
        Hit(tank, "PlayerBullet");
        Engine.Frame(0.02f);
        Assert.Equal(1, tank.tankHealth);
        Kill(tank);
        // UnityEngine.Object's == treats a destroyed object as null although the reference is
        // still held.
        Assert.True(tank == null);
    }

    [Fact]
    public void J10_TankDropsAnInvisibleBlockWhereItIsEveryFiveToTenSeconds()
    {
        GameObject tank = new GameObject("EnemyTank");
        tank.transform.position = new Vector3(3, -2, 0);
        tank.AddComponent<EnemyTankHealth>();

        Scenes.RunFrames(4.9f);
        Assert.Empty(LevelTests.Named("InvisibleBlock(Clone)"));
        // The runs total about 10.02 s; 4.9 s sits just under the five-second lower bound in the
        // test's name and 10.02 s just past its ten-second upper bound.
        Scenes.RunFrames(5.12f);
        LevelTests.AssertAt(3, -2, Assert.Single(LevelTests.Named("InvisibleBlock(Clone)")));
    }

    static SmartBullet SmartBullet(Vector3 position)
    {
        GameObject bulletObject = new GameObject("SmartBullet");
        // Inactive while being built, so the components' Awake waits for SetActive(true) below,
        // after smoke and bulletHead are set.
        bulletObject.SetActive(false);
        bulletObject.transform.position = position;
        bulletObject.AddComponent<CircleCollider2D>();
        SmartBullet bullet = bulletObject.AddComponent<SmartBullet>();
        bullet.smoke = Resources.Load("Smoke", typeof(GameObject)) as GameObject;
        bullet.bulletHead = new GameObject("BulletHead");
        bullet.bulletHead.transform.position = position + new Vector3(0, 0.2f, 0);
        bulletObject.SetActive(true);
        return bullet;
    }

    [Fact]
    public void J11_SmartBulletPassesEnemyTanksAndSmokesOnOtherHitsAtItsTargetAndAfterFiveSeconds()
    {
        SmartBullet throughTank = SmartBullet(new Vector3(1, 0, 0));
        GameObject enemyTank = new GameObject("EnemyTank") { tag = "EnemyTank" };
        throughTank.gameObject.SendMessage("OnTriggerEnter2D", enemyTank.AddComponent<BoxCollider2D>());
        SmartBullet hitsWall = SmartBullet(new Vector3(2, 0, 0));
        Hit(hitsWall, "Brick");
        SmartBullet atTarget = SmartBullet(new Vector3(3.3f, 0.3f, 0));
        atTarget.destroyPos = new Vector2(3, 0);
        SmartBullet timesOut = SmartBullet(new Vector3(4, 0, 0));
        timesOut.destroyPos = new Vector2(9, 9);
        Engine.Frame(0.02f);

        Assert.True(Physics2D.GetIgnoreCollision(throughTank.GetComponent<CircleCollider2D>(), enemyTank.GetComponent<BoxCollider2D>()));
        Assert.True(hitsWall == null && atTarget == null && throughTank != null && timesOut != null);
        GameObject[] smoke = LevelTests.Named("Smoke(Clone)");
        // Smoke is expected at each destroyed bullet's head, 0.2 above it: (2, 0) gives (2, 0.2)
        // and (3.3, 0.3) gives (3.3, 0.5).
        LevelTests.AssertAt(2, 0.2f, smoke[0]);
        LevelTests.AssertAt(3.3f, 0.5f, smoke[1]);
        Scenes.RunFrames(4.9f);
        Assert.Empty(LevelTests.Named("Smoke(Clone)"));
        Assert.True(timesOut != null);
        Scenes.RunFrames(0.2f);
        Assert.True(timesOut == null);
        // throughTank and timesOut were made together, so both are expected to time out between
        // about 4.92 and 5.12 s, leaving one smoke each.
        Assert.Equal(2, LevelTests.Named("Smoke(Clone)").Length);
    }

    [Fact]
    public void J12_BlackBallOrbitsItsParentAndSmokesOnAHitSpecialForASpecialBullet()
    {
        GameObject parent = new GameObject("Terminator");
        parent.transform.position = new Vector3(1, 1, 0);
        TerminatorBlackBall[] balls = new TerminatorBlackBall[2];
        for (int i = 0; i < 2; i++)
        {
            balls[i] = new GameObject("BlackBall").AddComponent<TerminatorBlackBall>();
            balls[i].transform.position = new Vector3(2, 1, 0);
            balls[i].transform.SetParent(parent.transform);
            balls[i].smoke = Resources.Load("Smoke", typeof(GameObject)) as GameObject;
        }
        balls[1].specialBullet = true;

        Engine.Frame(0.25f);
        // (2, 1) is one unit right of the parent at (1, 1); turned 60 degrees counterclockwise it
        // becomes (1 + cos 60, 1 + sin 60) = (1.5, 1.866), a rate of 240 degrees a second over
        // this 0.25 s frame.
        LevelTests.AssertAt(1.5f, 1.866f, balls[0].gameObject);
        Hit(balls[0], "Brick");
        Hit(balls[1], "Brick");

        Smoke[] smoke = Object.FindObjectsOfType<Smoke>();
        LevelTests.AssertAt(1.5f, 1.866f, smoke[0].gameObject);
        Assert.Equal((false, true), (smoke[0].specialSmoke, smoke[1].specialSmoke));
    }
}
