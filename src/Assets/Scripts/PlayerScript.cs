/*
 * Orbits the Terraformer around the target with A and D at 180 degrees per second about the z
 * axis, and keeps its height matched to the planet.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{

    public int rotationVal = 3;
    public GameObject target;
    // Use this for initialization
    void Start()
    {
        // Starts the player 0.25 above half the planet's current size.
        transform.position = new Vector3(0, GameObject.Find("Planet").GetComponent<PlanetScript>().getPlanetSize() / 2f + 0.25f, 0); 
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey("a") && General.getGameStatus())
        {
            transform.RotateAround(target.transform.position, Vector3.forward, 180 * Time.deltaTime);
        }
        else if (Input.GetKey("d") && General.getGameStatus())
        {
            transform.RotateAround(target.transform.position, Vector3.forward, -180 * Time.deltaTime);
        }
        if (Input.GetKeyDown("r"))
        {
            reset();
        }
    }

    public void updateY(float update)
    {
        // Moves along local y, an axis that RotateAround turns together with the orbit.
        transform.Translate(0, update, 0, Space.Self);
    }

    public void reset()
    {
        // Uses the planet size at the moment R is read, so the result depends on whether General's
        // restart has already reset that size this frame.
        transform.position = new Vector3(0, GameObject.Find("Planet").GetComponent<PlanetScript>().getPlanetSize() / 2f + 0.25f, 0);
        transform.rotation = new Quaternion(0, 0, 0, 0);
    }
}
