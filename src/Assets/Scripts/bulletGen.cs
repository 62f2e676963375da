/*
 * Fires a bullet on each Space press while the game is running. It clones the bullet prefab at the
 * origin and adds bulletMovement and a collider, and bulletMovement then places and aims the
 * bullet at the Terraformer.
 */
using UnityEngine;

public class bulletGen : MonoBehaviour
{

    public Transform bullet;
    Vector3 sp = new Vector3(0, 0, 0);
    // Use this for initialization
    Quaternion playerRot;
    void Start()
    {
        transform.position = GameObject.Find("Terraformer").transform.position;
        // Captured once; bulletMovement.Start overwrites each bullet's rotation with the
        // Terraformer's current one.
        playerRot = GameObject.Find("Terraformer").transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(0, 0, 0);
        transform.rotation = GameObject.Find("Terraformer").transform.rotation;
        if (Input.GetKeyDown("space") && General.getGameStatus())
        {
            SpawnBullet();
        }
    }

    void SpawnBullet()
    {
        // spawn
        GameObject go = Instantiate(bullet, sp, playerRot).gameObject;
        go.AddComponent<bulletMovement>();
        go.AddComponent<BoxCollider>();
    }
}
