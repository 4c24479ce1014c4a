/*
 * Food piece that sinks at 0.1 units per second times BonusAbilities.timeMultiplier, reports its
 * world y as height, and destroys itself on Die.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    public int id;
    public float GetHeight()
    {
        return transform.position.y;
    }

    public void SetId(int newId)
    {
        id = newId;
    }

    public void Die()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        transform.Translate(Vector3.down * Time.deltaTime * 0.1f * BonusAbilities.instance.timeMultiplier);
    }
}
