/*
 * Spawns comets on a random edge of the camera's view, on a frame-counted timer that fires only in
 * level 2 while the game is running. Each spawn clones the comet prefab and adds CometMovement and
 * a collider. CometMovement then removes any CometGen copied onto the clone. The interval is
 * static and shared, and Start sets it to 125 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class CometGen : MonoBehaviour
{
    private int time;
    private static int genTime = 125;
    public Transform comet;
    Vector3 sp = new Vector3(-10, 10, 0);
    Quaternion rotPlaceholder = new Quaternion(0, 0, 0, 0); 
    float windowWidth;
    float windowHeight;

    // Use this for initialization
    void Start()
    {
        genTime = 125;
        time = 0;
        windowHeight = Camera.main.orthographicSize;
        windowWidth = windowHeight * Camera.main.aspect;
    }

    // Update is called once per frame
    void Update()
    {
        time++;
        // The counter keeps running during other levels, so a comet appears on the first running
        // frame of level 2.
        if (time >= genTime && General.getGameStatus() && General.getLevel() == 2)
        {
            SpawnComet();
            time = 0;
        }
    }

    void SpawnComet()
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
                spawnPlaceholder = Random.Range(-1*windowHeight, windowHeight);
                sp = new Vector3(-1 * windowWidth, spawnPlaceholder, 0);
                break;
        }
        // Logs the chosen spawn point to the console.
        print(sp);
        GameObject go = Instantiate(comet, sp, rotPlaceholder).gameObject;
        go.AddComponent<CometMovement>();
        go.AddComponent<BoxCollider>();
    }

    public static void adjustCometGenTime(int newTime)
    {
        genTime = newTime;
    }
}
