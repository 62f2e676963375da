/*
 * Holds the game's shared state in static fields and runs the level flow: level 1 grows the
 * planet, level 2 fills the water, and reaching 100 percent in each moves the game on. Other
 * scripts read the state through getScore, getGameStatus and getLevel, and report hits through
 * addToScore. addToScore turns points into planet or water growth and into progress. While
 * gameStatus is false, the spawners, player turning and firing stop, and the labels are blanked.
 */
using UnityEngine;
using UnityEngine.UI;

public class General : MonoBehaviour
{
    public static int currentLevel;
    public static int score;
    public static int Highscore;
    public Text scoreText;
    public Text levelText;
    public static bool gameStatus;
    /// <summary>
    /// Progress toward the current level's goal; each point is worth 2.5, so 40 net points reach
    /// 100.
    /// </summary>
    public static float percentComplete;
    // Use this for initialization
    void Start()
    {
        gameStatus = true;
        score = 0;
        scoreText.text = "Planet Size: %" + 0;
        percentComplete = 0;
        currentLevel = 1;
        // The overlays are hidden by moving them far outside the view and shown by moving them
        // back in.
        GameObject.Find("gameOver").transform.position = new Vector3(100, 100, -5);
        GameObject.Find("Win").transform.position = new Vector3(100, 100, -5);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("r"))
        {
            broadcastRestart();
        }
        if (gameStatus)
        {
            switch (currentLevel)
            {
                case 1:
                    scoreText.text = "Planet Size: %" + percentComplete;
                    levelText.text = "Level 1: Mass";
                    // In level 1, regular kills add 2.5, big kills add 7.5, and planet hits
                    // subtract 2.5 or 5. Nothing clamps the value at zero.
                    if (percentComplete >= 100)
                    {
                        broadcastNextLevel();
                    }
                    break;
                case 2:
                    levelText.text = "Level 2: Water";
                    scoreText.text = "Planet Water Level: %" + percentComplete;
                    if (percentComplete >= 100)
                    {
                        broadcastWin();
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            scoreText.text = "";
            levelText.text = "";
        }
    }

    /// <summary>
    /// For example, in level 2 an add of 1 gives score +1, water +0.075 and progress +2.5. In level
    /// 1, the planet's own size check can also end the game.
    /// </summary>
    public static void addToScore(int add)
    {
        score += add;
        float growth = 0;
       
        if (currentLevel == 1)
        {
            growth = 0.050f;
            GameObject.Find("Planet").GetComponent<PlanetScript>().updatePlanetSize(growth*add);
        
        }
        else if (currentLevel == 2)
        {
            growth = 0.075f;
            // In level 2 a negative score ends the game, and the score is clamped to 0 first. The
            // water and progress below are still adjusted.
            if(score < 0)
            {
                score = 0;
                broadcastGameOver();
            }
            GameObject.Find("Water").GetComponent<waterScript>().updateWaterSize(growth * add);
        }

            percentComplete += (2.5f*add);
        
    }

    // Restart button
    public static void broadcastRestart()
    {
        print("restarted");
        currentLevel = 1;
        GameObject.Find("gameOver").transform.position = new Vector3(100, 100, -5);
        GameObject.Find("Win").transform.position = new Vector3(100, 100, -5);
        gameStatus = true;
        score = 0;
        percentComplete = 0;
        // Restores the level 1 spawn interval that broadcastNextLevel raised.
        AsteroidGen.adjustAsteroidGenTime(100);
        GameObject.Find("Planet").GetComponent<PlanetScript>().setPlanetSize(1f);
        GameObject.Find("Water").GetComponent<waterScript>().setWaterSize(0);
    }

    public static void broadcastGameOver()
    {
        //play game over screen
        gameStatus = false;
        GameObject.Find("gameOver").transform.position = new Vector3(0, 0, -5);
        print("game over");
    }

    public static void broadcastNextLevel()
    {
        currentLevel++;
        percentComplete = 0;
        score = 0;
        // Level 2 spawns regular asteroids every 300 frames; big ones appear only in level 1.
        AsteroidGen.adjustAsteroidGenTime(300);
    }

    public static void broadcastWin()
    {
        // call win screen
        gameStatus = false;
        GameObject.Find("Win").transform.position = new Vector3(0.3f, -0.1f, -5);
        print("you win!");
    }

    public static int getScore() { return score; }

    public static bool getGameStatus() { return gameStatus; }

    public static int getLevel() { return currentLevel; }
}
