/*
 * Places the gold and green zone markers at one height and reports the top and bottom y of each.
 * Initialize moves both to newHeight, nudges green 0.008 back on z, and applies each zone's height
 * as its z scale. The getters return centre y plus or minus half that height.
 */
using UnityEngine;

public class ConveyorZones : MonoBehaviour
{
    [SerializeField] private Transform goldZone;
    public float goldHeight;
    [SerializeField] private Transform greenZone;
    public float greenHeight;
    private const float xScale = 0.26f;
    private const float yScale = 0.2f;

    public void Initialize(float newHeight, float newGoldHeight = 0, float newGreenHeight = 0)
    {
        goldZone.position = new Vector3(goldZone.position.x, newHeight, goldZone.position.z);
        greenZone.position = new Vector3(greenZone.position.x, newHeight, greenZone.position.z) - new Vector3(0, 0, 0.008f);
        // Zero or negative arguments keep the current heights, so the defaults reuse the inspector
        // values.
        if (newGoldHeight > 0)
        {
            goldHeight = newGoldHeight;
        }
        if (newGreenHeight > 0)
        {
            greenHeight = newGreenHeight;
        }
        goldZone.localScale = new Vector3(xScale, yScale, goldHeight);
        greenZone.localScale = new Vector3(xScale, yScale, greenHeight);
    }

    public float GetGoldZoneStartPosition()
    {
        // With y = 1 and goldHeight 0.4, the zone runs from 1.2 down to 0.8.
        return goldZone.position.y + goldHeight / 2;
    }

    public float GetGoldZoneEndPosition()
    {
        return goldZone.position.y - goldHeight / 2;
    }

    public float GetGreenZoneStartPosition()
    {
        return greenZone.position.y + greenHeight / 2;
    }

    public float GetGreenZoneEndPosition()
    {
        return greenZone.position.y - greenHeight / 2;
    }
}
