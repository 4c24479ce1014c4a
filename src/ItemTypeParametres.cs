/*
 * Per-tier settings, reached through a static instance that the last Awake sets.
 */
using UnityEngine;

public class ItemTypeParametres : MonoBehaviour
{
    public static ItemTypeParametres instance;

    [System.Serializable]
    public struct Params
    {
        public string Name;
        public int sellCost;
        /// <summary>
        /// Indexed by token type; each value is a percent compared against a 0..99 roll, and
        /// Machine adds one token's values across all tiers as running totals.
        /// </summary>
        public float[] chances;
        public float[] holdChances;
    }

    public Params[] typeParametres;

    private void Awake()
    {
        instance = this;
    }

    public int GetCost(int type)
    {
        return typeParametres[type].sellCost;
    }
    public float GetChance(int type, int tokenType)
    {
        return typeParametres[type].chances[tokenType];
    }
}
