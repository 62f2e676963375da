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

    static Transform Find(string name) => GameObject.Find(name).transform;

    [Fact]
    public void StartShowsLevelOneAndPutsTheTerraformerOnThePlanet()
    {
        Assert.Equal("Level 1: Mass", Game.levelText.text);
        Assert.Equal("Planet Size: %0", Game.scoreText.text);
        Assert.Equal(new Vector3(100, 100, -5), Find("gameOver").position);
        Assert.Equal(new Vector3(100, 100, -5), Find("Win").position);
        Assert.Equal(new Vector3(0, 0.75f, 0), Find("Terraformer").position);
    }
}
