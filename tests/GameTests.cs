/*
 * Plays the example game through the stub engine frame by frame and checks positions, object
 * counts, scores, texts and printed messages. The constructor captures console output, rebuilds
 * the scene with Game.Load and plays frame 1, so the scene's scripts have started before a test
 * runs. Play holds keys for a number of frames, Asteroid and Spawn place copies of the prefabs,
 * and Shoot fires by pressing and releasing space. Tests also set General's static fields directly
 * to jump to a level or an ending.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the engine's objects are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene and plays its first frame; no random spawn comes before frame 100.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Game.Load();
        Engine.Frame();
    }

    /// <summary>
    /// Every frame holds the same keys; since GetKeyDown needs the key to be up the frame before,
    /// holding space over several frames counts as one press.
    /// </summary>
    static void Play(int frames, params string[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }

    static int Count(string name) => GameObject.all.Count(go => go.name == name);

    static Transform Find(string name) => GameObject.Find(name).transform;

    // a copy of a generator's prefab, set up as the generator sets it up
    static T Spawn<T>(string prefab, float x, float y) where T : MonoBehaviour, new()
    {
        // The prefab holds only its generator script, so the collider and the script T are added
        // to the copy; the copied generator comes along unstarted.
        var copy = UnityEngine.Object.Instantiate(Find(prefab), new Vector3(x, y, 0), Quaternion.identity).gameObject;
        copy.AddComponent<BoxCollider>();
        return copy.AddComponent<T>();
    }

    static void Asteroid(int type, float x, float y)
    {
        var asteroid = Spawn<AsteroidMovement>("Asteroid", x, y);
        asteroid.transform.localScale = type == 1 ? new Vector3(0.5f, 0.5f, 0.5f) : new Vector3(0.75f, 0.75f, 0.75f);
        asteroid.setAsteroidType(type);
    }

    /// <summary>
    /// Pressing for one frame and releasing for one makes each shot a fresh key-down; Shoot(n)
    /// takes 2n + 4 frames, so Shoot(1) takes six.
    /// </summary>
    static void Shoot(int shots)
    {
        for (int i = 0; i < shots; i++)
        {
            Play(1, "space");
            Play(1);
        }
        Play(4);
    }

    static void AssertAt(float x, float y, Vector3 position)
    {
        Assert.Equal(x, position.x, 3);
        Assert.Equal(y, position.y, 3);
    }

    [Fact]
    public void StartShowsLevelOneAndPutsTheTerraformerOnThePlanet()
    {
        Assert.Equal("Level 1: Mass", Game.levelText.text);
        Assert.Equal("Planet Size: %0", Game.scoreText.text);
        Assert.Equal(new Vector3(100, 100, -5), Find("gameOver").position);
        Assert.Equal(new Vector3(100, 100, -5), Find("Win").position);
        Assert.Equal(new Vector3(0, 0.75f, 0), Find("Terraformer").position);
    }

    [Fact]
    public void AAndDTurnTheTerraformerAroundThePlanetUntilTheGameIsOver()
    {
        // Thirty frames of a take the Terraformer from (0, 0.75) to (-0.75, 0), a quarter turn at
        // 3 degrees a frame; fifteen frames of d turn it back 45 degrees.
        Play(30, "a");
        AssertAt(-0.75f, 0, Find("Terraformer").position);
        Play(15, "d");
        AssertAt(-0.75f * MathF.Sqrt(0.5f), 0.75f * MathF.Sqrt(0.5f), Find("Terraformer").position);
        General.gameStatus = false;
        Play(15, "d");
        AssertAt(-0.75f * MathF.Sqrt(0.5f), 0.75f * MathF.Sqrt(0.5f), Find("Terraformer").position);
    }

    [Fact]
    public void EachPressOfSpaceFiresOneBulletOutwardsUntilTheEdge()
    {
        Play(30, "a");
        // Space held for three frames fires once; after one frame released, pressing it again
        // fires the second bullet.
        Play(3, "space");
        Play(1);
        Play(1, "space");
        Assert.Equal(2, Count("Bullet(Clone)"));
        var first = Find("Bullet(Clone)");
        // Fired along -x from the quarter-turned Terraformer, the first bullet moves 0.5 a frame,
        // so eleven frames take it from -2.75 to -8.25.
        AssertAt(-2.75f, 0, first.position);
        Play(11);
        AssertAt(-8.25f, 0, first.position);
        // Two more frames put it near -9.25, beyond the view's half-width of about 8.89, and it is
        // gone; the second bullet follows two frames behind.
        Play(2);
        Assert.Equal(1, Count("Bullet(Clone)"));
        Play(4);
        Assert.Equal(0, Count("Bullet(Clone)"));
    }

    [Fact]
    public void AsteroidsComeFromAnEdgeAndFlyAtThePlanet()
    {
        // The view's half-width is the orthographic size 5 times the 16:9 aspect, about 8.89.
        float width = 5 * 16f / 9;
        // Frames 2 to 99 bring nothing; frame 100 brings the first asteroid, on a side edge or on
        // the top or bottom edge.
        Play(98);
        Assert.Equal(0, Count("Asteroid(Clone)"));
        Play(1);
        var asteroid = Find("Asteroid(Clone)");
        Assert.True(MathF.Abs(MathF.Abs(asteroid.position.x) - width) < 1e-4 || MathF.Abs(MathF.Abs(asteroid.position.y) - 5) < 1e-4);
        float distance = asteroid.position.magnitude;
        Play(10);
        // At score 0 it closes in 0.01 a frame; with General.score at 20, the next ten frames
        // close 0.2, twice the speed.
        Assert.Equal(distance - 0.1f, asteroid.position.magnitude, 3);
        General.score = 20;
        Play(10);
        Assert.Equal(distance - 0.3f, asteroid.position.magnitude, 3);
        // Frame 199 still has one asteroid; frame 200 adds two, and exactly one of the three has
        // the larger 0.75 scale.
        Play(79);
        Assert.Equal(1, Count("Asteroid(Clone)"));
        Play(1);
        var spawned = GameObject.all.FindAll(go => go.name == "Asteroid(Clone)");
        Assert.Equal(3, spawned.Count);
        Assert.Single(spawned, go => go.transform.localScale.x == 0.75f);
        // One is put 1.9 past the right edge and another 2.1 below the bottom edge; the next frame
        // leaves two of the three.
        asteroid.position = new Vector3(width + 1.9f, 0, 0);
        spawned[2].transform.position = new Vector3(0, -7.1f, 0);
        Play(1);
        Assert.Equal(2, Count("Asteroid(Clone)"));
    }

    [Fact]
    public void ShotAsteroidsGrowThePlanetAndLiftTheTerraformer()
    {
        Play(30, "a");
        Asteroid(1, -2, 0);
        Shoot(1);
        Assert.Equal(0, Count("Asteroid(Clone)") + Count("Bullet(Clone)"));
        // Shooting one small asteroid scores 1, grows the planet to 1.05 and lifts the Terraformer
        // by 0.025, from 0.75 to 0.775; each point shows as 2.5%.
        Assert.Equal(1, General.getScore());
        Assert.Equal(1.05f, GameObject.Find("Planet").GetComponent<PlanetScript>().getPlanetSize(), 4);
        AssertAt(-0.775f, 0, Find("Terraformer").position);
        Assert.Equal("Planet Size: %2.5", Game.scoreText.text);
        Asteroid(2, -3, 0);
        // A large asteroid survives three shots and goes at the fourth, adding 3, so a score of 4
        // shows as 10%.
        Shoot(3);
        Assert.Equal(1, Count("Asteroid(Clone)"));
        Assert.Equal(1, General.getScore());
        Shoot(1);
        Assert.Equal(0, Count("Asteroid(Clone)"));
        Assert.Equal(4, General.getScore());
        Assert.Equal("Planet Size: %10", Game.scoreText.text);
    }

    [Fact]
    public void AsteroidsThatReachThePlanetShrinkItUntilTheGameIsOver()
    {
        Asteroid(1, 0, -1);
        Asteroid(2, 1.2f, 0);
        Asteroid(2, -1.2f, 0);
        Play(30);
        // By frame 31, one hit has cost 1 point and 0.05 of planet size; by frame 41, the score is
        // -5, the game-over object sits at the centre and both texts are blank.
        Assert.Equal(-1, General.getScore());
        Assert.Equal(0.95f, GameObject.Find("Planet").GetComponent<PlanetScript>().getPlanetSize(), 4);
        Assert.True(General.getGameStatus());
        Play(10);
        Assert.Equal(-5, General.getScore());
        Assert.Equal(new Vector3(0, 0, -5), Find("gameOver").position);
        Assert.Contains("game over", output.ToString());
        Assert.Equal("", Game.levelText.text + Game.scoreText.text);
        // Once the game is over, space fires nothing and 100 frames spawn no asteroid.
        Play(1, "space");
        Assert.Equal(0, Count("Bullet(Clone)"));
        Play(100);
        Assert.Equal(0, Count("Asteroid(Clone)"));
    }

    [Fact]
    public void LevelTwoBringsCometsThatRaiseTheWater()
    {
        General.percentComplete = 100;
        Play(2);
        Assert.Equal("Level 2: Water", Game.levelText.text);
        Assert.Equal("Planet Water Level: %0", Game.scoreText.text);
        Spawn<CometMovement>("Comet", 0, 3);
        Shoot(1);
        Assert.Equal(0, Count("Comet(Clone)") + Count("Bullet(Clone)"));
        // One comet shot down raises the water by 0.075, shown as 2.5%.
        Assert.Equal(0.075f, GameObject.Find("Water").GetComponent<waterScript>().getWaterSize(), 4);
        Assert.Equal("Planet Water Level: %2.5", Game.scoreText.text);
        // Frame 1, two frames to reach 3 and Shoot's six to reach 9 leave 115 frames to frame 124.
        Play(124 - 9); // to frame 124: the next comet comes at frame 125
        Assert.Equal(0, Count("Comet(Clone)"));
        Play(1);
        var comet = Find("Comet(Clone)");
        float distance = comet.position.magnitude;
        Play(10);
        // Comets close in 0.045 a frame, 4.5 times an asteroid's 0.01 at score 0.
        Assert.Equal(distance - 0.45f, comet.position.magnitude, 3);
    }

    [Fact]
    public void OnLevelTwoAsteroidsGiveNoPointsAndEndTheGameWhenNoneAreLeft()
    {
        General.percentComplete = 100;
        Play(1);
        General.addToScore(1);
        Asteroid(1, 0, 3);
        Shoot(1);
        Assert.Equal(0, Count("Asteroid(Clone)"));
        Assert.Equal(1, General.getScore());
        Asteroid(1, 0, -1);
        Play(30);
        // A hit costs the point but leaves the water at 0 and the game running.
        Assert.Equal(0, General.getScore());
        Assert.Equal(0f, GameObject.Find("Water").GetComponent<waterScript>().getWaterSize());
        Assert.True(General.getGameStatus());
        // Frames so far: 1, then 1, Shoot's 6 and 30 make 38, and 362 more reach 400.
        Play(362); // to frame 400: level 2 spawns an asteroid every 300 frames
        Assert.Equal(1, Count("Asteroid(Clone)"));
        Asteroid(1, 0, -1);
        // With the score already at 0, the next hit ends the game.
        Play(30);
        Assert.False(General.getGameStatus());
        Assert.Contains("game over", output.ToString());
    }

    [Fact]
    public void FullWaterWins()
    {
        General.percentComplete = 100;
        Play(1);
        // At 97.5%, one more comet's 2.5% fills the water and wins.
        General.percentComplete = 97.5f;
        Spawn<CometMovement>("Comet", 0, 3);
        Shoot(1);
        Assert.Equal(new Vector3(0.3f, -0.1f, -5), Find("Win").position);
        Assert.Contains("you win!", output.ToString());
        Assert.Equal("", Game.levelText.text + Game.scoreText.text);
    }

    [Fact]
    public void RAfterTheGameEndsBringsBackLevelOne()
    {
        General.addToScore(2);
        General.percentComplete = 100;
        Play(1);
        General.addToScore(1);
        Play(30, "a");
        Asteroid(1, 0, -3);
        Spawn<CometMovement>("Comet", 0, 3);
        General.broadcastGameOver();
        General.broadcastWin();
        Play(1, "r");
        Play(1);
        Assert.Equal("Level 1: Mass", Game.levelText.text);
        Assert.Equal("Planet Size: %0", Game.scoreText.text);
        Assert.Equal(0, General.getScore());
        Assert.Equal(1f, GameObject.Find("Planet").GetComponent<PlanetScript>().getPlanetSize());
        Assert.Equal(0f, GameObject.Find("Water").GetComponent<waterScript>().getWaterSize());
        Assert.Equal(new Vector3(100, 100, -5), Find("gameOver").position);
        Assert.Equal(new Vector3(100, 100, -5), Find("Win").position);
        Assert.Equal(new Vector3(0, 0.75f, 0), Find("Terraformer").position);
        Assert.Equal(Quaternion.identity, Find("Terraformer").rotation);
        Assert.Equal(0, Count("Asteroid(Clone)") + Count("Comet(Clone)"));
        Assert.Contains("restarted", output.ToString());
        // 1 + 1 + 30 + 1 + 1 = 34 frames have run, so 66 more reach frame 100.
        Play(66); // to frame 100: level 1 spawns an asteroid every 100 frames again
        Assert.Equal(1, Count("Asteroid(Clone)"));
    }
}
