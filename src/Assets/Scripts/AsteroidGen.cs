/*
 * Spawns asteroids at random points on the edge of the camera's view on a per-frame timer while
 * the game is running. Update counts frames and calls SpawnAsteroid, which clones the asteroid
 * prefab, adds movement and a collider, and tags the clone as regular (1) or big (2). The spawn
 * interval genTime is static, so every instance shares it. General changes it through
 * adjustAsteroidGenTime when the level changes or the game restarts.
 */
using UnityEngine;

public class AsteroidGen : MonoBehaviour
{
    private int time;
    /// <summary>
    /// Frames between regular spawns; big asteroids wait twice as long. One value is shared by all
    /// instances.
    /// </summary>
    private static int genTime = 100;
    public Transform asteroid;
    Vector3 sp = new Vector3(-10, 10, 0);
    Quaternion rotPlaceholder = new Quaternion(0, 0, 0, 0);
    float windowWidth;
    float windowHeight;
    int bigAsteroidTime;

    // Use this for initialization
    void Start()
    {
        // the copy on each asteroid (see AsteroidMovement) must not undo the level's spawn time
        if (GetComponent<AsteroidMovement>() == null)
        {
            genTime = 100;
        }
        time = 0;
        windowHeight = Camera.main.orthographicSize;
        // orthographicSize is half the view height, and multiplying by aspect gives half the
        // width; for example, 5 with a 16:9 aspect gives about 8.89.
        windowWidth = windowHeight * Camera.main.aspect;
    }

    // Update is called once per frame
    void Update()
    {
        time++;
        bigAsteroidTime++;
        // The counter is not reset while the game is stopped, so a spawn happens on the first
        // frame the game runs again. Because it counts frames, the interval in seconds depends on
        // the frame rate.
        if (time >= genTime && General.getGameStatus())
        {
            SpawnAsteroid(new Vector3(.5f, 0.5f, 0.5f), 1);
            time = 0;
        }
        // With genTime at 100, a big asteroid comes every 200 frames, and only in level 1.
        if (bigAsteroidTime >= (genTime * 2) && General.getGameStatus() && General.getLevel() == 1)
        {
            // generate thicc asteroid;
            SpawnAsteroid(new Vector3(0.75f, 0.75f, 0.75f), 2);
            bigAsteroidTime = 0;
        }
    }

    // 1 is regular, 2 is big
    void SpawnAsteroid(Vector3 scale, int type)
    {
        // spawn
        int side = Random.Range(1, 5);
        float spawnPlaceholder = 0;
        switch (side)
        {
            case 1:
                spawnPlaceholder = Random.Range(-1 * windowWidth, windowWidth);
                sp = new Vector3(spawnPlaceholder, windowHeight, 0);
                break;
            case 2:
                spawnPlaceholder = Random.Range(-1 * windowHeight, windowHeight);
                sp = new Vector3(windowWidth, spawnPlaceholder, 0);
                break;
            case 3:
                spawnPlaceholder = Random.Range(-1 * windowWidth, windowWidth);
                sp = new Vector3(spawnPlaceholder, -1 * windowHeight, 0);
                break;
            case 4:
                spawnPlaceholder = Random.Range(-1 * windowHeight, windowHeight);
                sp = new Vector3(-1 * windowWidth, spawnPlaceholder, 0);
                break;
        }
        // AsteroidMovement.Start replaces this rotation by turning the clone toward the origin,
        // and it also removes any AsteroidGen copied onto the clone.
        GameObject go = Instantiate(asteroid, sp, rotPlaceholder).gameObject;
        go.AddComponent<AsteroidMovement>();
        go.AddComponent<BoxCollider>();
        go.transform.localScale = scale;
        // The type is set right after AddComponent, before the new component's Start runs, and it
        // selects the asteroid's scoring and hit points.
        go.GetComponent<AsteroidMovement>().setAsteroidType(type);
    }

    public static void adjustAsteroidGenTime(int newTime)
    {
        genTime = newTime;
    }
}
