/*
 * Runs game scenarios through the same Command and Screen calls that the console start uses, and
 * checks the objects, screens and values they change. The constructor rebuilds level 1 from a
 * reset state for each test: time runs at normal speed, the game is not paused, and best scores
 * come from an empty temporary file. The helpers move objects by setting their transforms, then
 * run frames so the engine sees the contact. The buff checks read a private field by reflection
 * and wait in real time while no frames run, so those effects must end on their own clock.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static Program;

// One class, so the tests run one at a time: they share the engine's static state.
public class JobTests
{
    readonly PlayerFigure player;

    public JobTests()
    {
        // These statics outlast the previous test, which may have paused the game or died with
        // time stopped.
        Time.timeScale = 1;
        ExitController.GameIsPaused = false;
        PlayerPrefs.path = Path.GetTempFileName();
        Setup();
        player = Find<PlayerFigure>();
    }

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    static int RedHearts => hearts.Count(h => h.color == Color.red);

    /// <summary>
    /// Puts the first enemy on the player for one frame. It then sends the enemy to (50, 0, 50) for
    /// another frame, so the enemy is not still touching the player when the next command runs.
    /// </summary>
    void Hit()
    {
        var enemy = Find<EnemyFigure>().transform;
        enemy.position = player.transform.position;
        Command("1");
        enemy.position = new Vector3(50, 0, 50);
        Command("1");
    }

    static void IntoZone()
    {
        // One point per entry: after this, the screen shows score 1.
        Find<EnemyFigure>().transform.position = Find<ScoreController>().transform.position;
        Command("2");
    }

    static int Buffs() => Engine.objects.Count(o => o.TryGetComponent(out Buff _));

    /// <summary>
    /// Spawns a copy of the prefab on the player. One frame must be enough for the copy to be
    /// collected and removed from the scene.
    /// </summary>
    void PickUp(GameObject prefab)
    {
        var buff = Object.Instantiate(prefab, player.transform.position, Quaternion.identity);
        Command("1");
        Assert.DoesNotContain(buff, Engine.objects);
    }

    [Fact]
    public void SteeringRightPushesThePlayerAlongXSpinsItAndCapsItsSpeed()
    {
        Command("right 100");
        Assert.True(player.transform.position.x > 10);
        Assert.Equal(-8, player.transform.position.z);
        Assert.NotEqual(0, player.transform.eulerAngles.y);
        // At most one acceleration step over the limit, and at least 90% of it after 100 frames of
        // steering.
        Assert.InRange(player.rb.velocity.magnitude, player.moveSpeedLimit * 0.9f, player.moveSpeedLimit + player.moveAcceleration);
    }

    [Fact]
    public void TheCameraClosesOnThePlayerWithALag()
    {
        var camera = Find<CameraController>().transform;
        // Distance from the camera's rest spot, which is 15 up and 21 back from the player. A
        // 4-unit jump must be partly closed after one frame and gone after 200.
        float Gap() => (camera.position - player.transform.position - new Vector3(0, 15, -21)).magnitude;
        player.transform.position += new Vector3(4, 0, 0);
        Command("1");
        Assert.InRange(Gap(), 1, 3.9f);
        Command("200");
        Assert.True(Gap() < 0.01f);
    }

    [Fact]
    public void EnemiesTurnTowardThePlayerAfterMovementFrequency()
    {
        var enemy = Find<EnemyFigure>();
        Command("45");
        Assert.Equal(default, enemy.rb.velocity);
        Command("10");
        var (velocity, toPlayer) = (enemy.rb.velocity, player.transform.position - enemy.transform.position);
        // A dot product above 0.9 of the product of lengths: the velocity points within about 26
        // degrees of the player.
        Assert.True(velocity.x * toPlayer.x + velocity.z * toPlayer.z > 0.9f * velocity.magnitude * toPlayer.magnitude);
    }

    [Fact]
    public void AnEnemyTouchingThePlayerTakesOneHeartAndThrowsOffAHitEffect()
    {
        Hit();
        // The level starts with 5 of 6 hearts red, so one hit leaves 4 and blackens heart 4.
        Assert.Equal(4, RedHearts);
        Assert.Equal(Color.black, hearts[4].color);
        Assert.Single(Engine.objects, o => o.name == "HitEffect");
    }

    [Fact]
    public void AtNoHeartsTheDeathScreenShowsTheScoreAndStopsTimeUntilRestart()
    {
        // Scores a point first, so the death screen has a score of 1 to show. Five hits then take
        // all five starting hearts.
        IntoZone();
        for (int i = 0; i < 5; i++)
        {
            Hit();
        }
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("DEAD  score 1", Screen());
        Command("click restart");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(5, RedHearts);
    }

    [Fact]
    public void TheSpawnerPutsOneBuffInItsBoundsEverySpawnRate()
    {
        var spawner = Find<BuffSpawnController>();
        spawner.spawnRate = 1;
        Command("1");
        var buff = Assert.Single(Engine.objects, o => o.TryGetComponent(out Buff _));
        Assert.InRange(buff.transform.position.x, spawner.spaceL, spawner.spaceR);
        Assert.InRange(buff.transform.position.z, spawner.spaceL, spawner.spaceR);
        Command("45");
        Assert.Equal(1, Buffs());
        Command("10");
        Assert.Equal(2, Buffs());
    }

    [Fact]
    public void PickedUpBuffsHealShieldOrSpeedThePlayer()
    {
        var buffs = Find<BuffSpawnController>().buffs;
        PickUp(buffs[0]);
        Assert.Equal(6, RedHearts);
        // Healing stops at 6 hearts.
        PickUp(buffs[0]);
        Assert.Equal(6, RedHearts);

        // The duration is set on the prefab, and its copy carries the same value.
        buffs[1].GetComponent<ShieldBuff>().duration = 1;
        PickUp(buffs[1]);
        var invincibility = typeof(PlayerFigure).GetField("invincibility", BindingFlags.NonPublic | BindingFlags.Instance);
        // SpinUntil runs no frames, so the shield turns on by wall-clock time alone.
        Assert.True(SpinWait.SpinUntil(() => (bool)invincibility.GetValue(player), 5000));
        buffs[1].GetComponent<ShieldBuff>().duration = 3;
        PickUp(buffs[1]);
        // Half-way through a 3-second shield, a hit costs no heart. Once the shield is off, a hit
        // costs one.
        Thread.Sleep(1500);
        Hit();
        Assert.Equal(6, RedHearts);
        Assert.True(SpinWait.SpinUntil(() => !(bool)invincibility.GetValue(player), 5000));
        Hit();
        Assert.Equal(5, RedHearts);

        buffs[2].GetComponent<SpeedBuff>().duration = 1;
        (float, float, float) Stats() => (player.moveAcceleration, player.moveSpeedLimit, player.rotationSpeed);
        PickUp(buffs[2]);
        // Picking up speed doubles all three values, then returns them to the level's settings.
        Assert.True(SpinWait.SpinUntil(() => Stats() == (1, 20, 10), 5000));
        Assert.True(SpinWait.SpinUntil(() => Stats() == (0.5f, 10, 5), 5000));
    }

    [Fact]
    public void EnemiesInTheScoreZoneEarnPointsAndTheBestScoreIsKeptPerLevel()
    {
        IntoZone();
        Assert.Contains("score 1  best 1", Screen());
        PlayerPrefs.path = PlayerPrefs.path; // read again from its file, as a new run does
        // After r and a frame, the score is 0, while best is still 1, read back from the file.
        // Level 2, reached with e, keeps its own best of 0.
        Command("r");
        Command("1");
        Assert.Contains("score 0  best 1", Screen());
        Command("e");
        Assert.Contains("score 0  best 0", Screen());
    }

    [Fact]
    public void EscapePausesAndFreezesTheGameUntilEscapeOrResume()
    {
        Command("right 5");
        Command("escape");
        var position = player.transform.position;
        // While paused, 20 frames of steering leave the player where it was.
        Command("right 20");
        Assert.Equal(position, player.transform.position);
        Assert.Contains("PAUSED", Screen());
        Command("escape");
        Command("1");
        Assert.NotEqual(position, player.transform.position);
        Command("escape");
        Command("click resume");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("PAUSED", Screen());
    }

    [Fact]
    public void EAndQSwitchLevelsAndQStaysOnTheFirst()
    {
        Command("e");
        Assert.StartsWith("Level 2", Screen());
        Assert.Equal(4, Engine.objects.Count(o => o.name == "Enemy"));
        Command("q");
        Assert.StartsWith("Level 1", Screen());
        // q on the first level stays on Level 1.
        Command("q");
        Assert.StartsWith("Level 1", Screen());
    }
}
