/*
 * Tracks the water's size. The water is shown only in level 2, with width and depth equal to
 * waterSize and height 3, and is hidden at zero scale otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class waterScript : MonoBehaviour
{

    private float waterSize;
    // Use this for initialization
    void Start()
    {
        waterSize = 0;
        transform.localScale = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (General.getLevel() == 2)
        {
            transform.localScale = new Vector3(waterSize, 3, waterSize);
        }
        else
        {
            transform.localScale = new Vector3(0, 0, 0);
        }
        
    }

    public void updateWaterSize(float update)
    {
        waterSize += update;
        // Clamped at zero, so planet hits early in level 2 cannot make it negative; at 0.075 per
        // point, 40 net points give 3.0.
        if(waterSize < 0)
        {
            waterSize = 0;
        }
    }

    public void setWaterSize(float size)
    {
        waterSize = size;
    }

    public float getWaterSize() { return waterSize; }
}
