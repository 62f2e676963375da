// The console start: loads what the Unity scene held, then plays one frame for each line of standard input.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Handed to General in Load and kept static, so Main and the tests can read the texts after
    /// each frame.
    /// </summary>
    public static Text scoreText;
    public static Text levelText;

    // builds the scene's objects in the scene's order, replacing any loaded before
    public static void Load()
    {
        Engine.Clear();
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        // A half-height of 5 at a 16:9 aspect makes the view about 8.89 by 5 on each side of the
        // centre, the edges the tests expect asteroids to spawn on.
        camera.orthographicSize = 5;
        camera.aspect = 16f / 9;
        var planet = new GameObject("Planet");
        planet.AddComponent<PlanetScript>();
        planet.AddComponent<BoxCollider>();
        planet.transform.rotation = Quaternion.Euler(90, 0, 0);
        new GameObject("Water").AddComponent<waterScript>().transform.rotation = Quaternion.Euler(90, 0, 0);
        var general = new GameObject("General").AddComponent<General>();
        general.scoreText = scoreText = new GameObject("Score Text").AddComponent<Text>();
        general.levelText = levelText = new GameObject("Level Text").AddComponent<Text>();
        new GameObject("gameOver");
        new GameObject("Win");
        new GameObject("Terraformer").AddComponent<PlayerScript>().target = planet;
        var asteroid = Prefab<AsteroidGen>("Asteroid", new Vector3(0.5f, 0.5f, 0.5f));
        asteroid.asteroid = asteroid.transform;
        var comet = Prefab<CometGen>("Comet", new Vector3(0.5f, 0.5f, 0.5f));
        comet.comet = comet.transform;
        var bullet = Prefab<bulletGen>("Bullet", new Vector3(0.2f, 1, 0.5f));
        bullet.bullet = bullet.transform;
    }

    static T Prefab<T>(string name, Vector3 scale) where T : MonoBehaviour, new()
    {
        var prefab = new GameObject(name).AddComponent<T>();
        // Prefabs wait at (100, 100), outside that view, and carry no collider, so they never
        // touch the scene.
        prefab.transform.position = new Vector3(100, 100, 0);
        prefab.transform.localScale = scale;
        return prefab;
    }

    static void Main()
    {
        Load();
        string level = null, score = null;
        // Frames count from 1, and the loop ends when standard input does, because ReadLine then
        // gives null.
        for (int frame = 1; Console.ReadLine() is string line; frame++)
        {
            // The words of a line are the keys held for that frame, so an empty line holds none.
            Engine.Frame(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            // Level and score start null, so the first frame that sets the texts prints a line;
            // after that, only a change prints one.
            if (levelText.text != level || scoreText.text != score)
            {
                level = levelText.text;
                score = scoreText.text;
                Console.WriteLine(frame + ": " + level + " " + score);
            }
        }
    }
}
