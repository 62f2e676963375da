/*
 * Keeps the planet's width and depth equal to planetSize, reapplying it every frame, and ends the
 * game when the size shrinks to 0.8 or less.
 */
using UnityEngine;

public class PlanetScript : MonoBehaviour {
    public int initialPlanetSize = 1;
    private float planetSize;
    // Use this for initialization
    void Start () {
        planetSize = initialPlanetSize;
        transform.localScale = new Vector3(planetSize, 5, planetSize);
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.localScale = new Vector3(planetSize, 5, planetSize);
    }

    public void updatePlanetSize(float update)
    {
        planetSize += update;
        // Raises or lowers the Terraformer by half the change, because its height above the planet
        // is based on half the size.
        GameObject.Find("Terraformer").GetComponent<PlayerScript>().updateY(update / 2);        
        if(planetSize <= 0.8)
        {
            General.broadcastGameOver();
            transform.localScale = new Vector3(0, 1, 0);
        }

    }

    public void setPlanetSize(float size)
    {
        planetSize = size;
    }

    public float getPlanetSize() { return planetSize; }
}
