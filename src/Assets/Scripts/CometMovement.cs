/*
 * Flies a comet toward the world origin at a fixed speed and scores one point when a bullet hits
 * it, in any level.
 */
using UnityEngine;

public class CometMovement : MonoBehaviour
{
    bool isKilled;
    float windowHeight;
    float windowWidth;
    // Use this for initialization
    void Start()
    {
        isKilled = false;
        Destroy(GetComponent<CometGen>());
        transform.LookAt(Vector3.zero);
        // Rolls the comet 20 degrees about its local forward axis, the same axis Translate moves
        // along in Update.
        transform.Rotate(new Vector3(0, 0, 20), Space.Self);
        windowHeight = Camera.main.orthographicSize;
        windowWidth = windowHeight * Camera.main.aspect;
    }

    // Update is called once per frame
    void Update()
    {
        // The comet moves 0.045 units per frame, faster than a level 2 asteroid's 0.01.
        transform.Translate(0, 0, (0.045f), Space.Self);
        if (transform.position.x > windowWidth + 2 || transform.position.x < -1 * windowWidth - 2 || transform.position.y > windowHeight + 2
            || transform.position.y < windowHeight * -1 - 2)
        {
            Destroy(gameObject);
        }
        if (Input.GetKeyDown("r"))
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name.Contains("Bullet(Clone)"))
        {
            // Stops a second bullet hit from scoring again before Destroy takes effect.
            if (!isKilled)
            {
                isKilled = true;
                General.addToScore(1);
            }
            Destroy(gameObject);
        }
    }
}
