/*
 * Moves one spawned asteroid straight toward the world origin each frame and settles its
 * collisions with bullets and the planet by changing the score through General. Start removes the
 * spawner copied onto the clone, aims the asteroid and caches the half-size of the view. Update
 * then moves it and destroys it once it is well outside the view or when R is pressed. The type
 * set by AsteroidGen picks the scoring: regular asteroids die to one bullet, big ones take
 * several.
 */
using UnityEngine;

// for some reason, this component is attached to every gameobject, even when I only attach it to the initial asteroid. 
// This causes premature deletion, so on startup of an asteroid, I delete the component that creates more objects.
public class AsteroidMovement : MonoBehaviour
{
    bool isKilled;
    float windowHeight;
    float windowWidth;
    int asteroidType;
    /// <summary>
    /// Used only by big asteroids; Start sets it to 3.
    /// </summary>
    int asteroidHealth;
    // Use this for initialization
    void Start()
    {
        asteroidHealth = 3;
        isKilled = false;
        Destroy(GetComponent<AsteroidGen>());
        transform.LookAt(Vector3.zero);
        windowHeight = Camera.main.orthographicSize;
        windowWidth = windowHeight * Camera.main.aspect;
    }

    // Update is called once per frame
    void Update()
    {
        if (General.getLevel() == 1)
        {
            // In level 1 the speed rises with the score: at score 20 the step is 0.01 + 20/2000 =
            // 0.02 units per frame. The f suffix keeps the division from truncating to zero.
            transform.Translate(0, 0, (0.01f + (General.getScore() / 2000f)), Space.Self);
        }
        else
        {
            transform.Translate(0, 0, (0.01f), Space.Self);
        }
        // The 2-unit margin keeps an asteroid alive until it is clearly outside the view.
        if (transform.position.x > windowWidth + 2 || transform.position.x < -1 * windowWidth - 2 || transform.position.y > windowHeight + 2
            || transform.position.y < windowHeight * -1 - 2)
        {
            Destroy(gameObject);
        }
        // R also restarts the game in General, so every live asteroid is cleared.
        if (Input.GetKeyDown("r"))
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Unity names instantiated objects after the prefab with (Clone) appended, which is how
        // bullets are recognised.
        if (collision.collider.name.Contains("Bullet(Clone)"))
        {
            switch (asteroidType)
            {
                case 1:
                    // isKilled stops a second bullet hit in the same frame, before Destroy takes
                    // effect, from scoring again. Regular kills score only in level 1.
                    if(!isKilled && General.getLevel() == 1)
                    {
                        isKilled = true;
                        General.addToScore(1);
                    }
                    Destroy(gameObject);
                    break;
                case 2:
                    // Health starts at 3 and each earlier hit lowers it by one, so the fourth
                    // bullet destroys a big asteroid, giving 3 points in level 1.
                    if(asteroidHealth <= 0 && !isKilled)
                    {
                        isKilled = true;
                        Destroy(gameObject);
                        if (General.getLevel() == 1)
                        {
                            General.addToScore(3);
                        }
                    } else
                    {
                        asteroidHealth--;
                    }
                    break;
            }
        }
        // Planet hits cost points in every level; in level 2, General ends the game if the score
        // goes below zero.
        if (collision.collider.name == "Planet")
        {
            switch (asteroidType)
            {
                case 1:
                    General.addToScore(-1);
                    Destroy(gameObject);
                    break;
                case 2:
                    General.addToScore(-2);
                    Destroy(gameObject);
                    break;
            }
            
        }
    }

    public void setAsteroidType(int type)
    {
        asteroidType = type;
    }
}
