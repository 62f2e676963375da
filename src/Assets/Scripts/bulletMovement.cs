/*
 * Moves a bullet outward from the Terraformer at 0.5 units per frame along its local y axis. It
 * removes the bullet at the view's edge or when it hits an asteroid or comet.
 */
using UnityEngine;

public class bulletMovement : MonoBehaviour
{

    Vector3 playerPos;
    float windowHeight;
    float windowWidth;
    // Use this for initialization
    void Start()
    {
        windowHeight = Camera.main.orthographicSize;
        windowWidth = windowHeight * Camera.main.aspect;
        // Removes any bulletGen copied onto the clone, so bullets do not fire more bullets.
        Destroy(GetComponent<bulletGen>());
        playerPos = GameObject.Find("Terraformer").transform.position;
        transform.rotation = GameObject.Find("Terraformer").transform.rotation;
        transform.position = playerPos;
        // Pushes the bullet 0.25 along local z from the player's position.
        transform.Translate(0, 0, 0.25f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0, (0.5f), 0, Space.Self);
        // Unlike asteroids, there is no margin here, since bullets start inside the view.
        if (transform.position.x > windowWidth || transform.position.x < -1 * windowWidth || transform.position.y > windowHeight
            || transform.position.y < windowHeight * -1)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // The asteroid or comet does its own scoring in its own OnCollisionEnter.
        if (collision.collider.name.Contains("Asteroid"))
        {
                Destroy(gameObject);
        }
        if (collision.collider.name.Contains("Comet"))
        {
            Destroy(gameObject);
        }
    }
}
