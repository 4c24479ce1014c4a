/*
 * At startup spawns balls[i].count instances of each prefab and hands them out round-robin across
 * the waypoints, beginning at a random one. Each instance is offset by up to 0.1 on x and z, and
 * its Capsule gets its balls index as quality. One second later the spawnBlocker object is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallGenerator : MonoBehaviour
{
    [System.Serializable]
    public struct BallInfo
    {
        public GameObject prefab;
        public int count;
    }
    public BallInfo[] balls;
    public Transform[] waypoints;
    private int curWaypoint;

    [SerializeField] private GameObject spawnBlocker;

    private void Awake()
    {
        curWaypoint = Random.Range(0, waypoints.Length);
        for (int i = 0; i < balls.Length; i++)
        {
            for (int j = 0; j < balls[i].count; j++)
            {
                SpawnBall(i);
            }
        }
        StartCoroutine(DestroyBlocker());
    }

    public void SpawnBall(int array)
    {
        Vector3 randomPos = new Vector3(Random.Range(-0.1f, 0.1f), 0, Random.Range(-0.1f, 0.1f));
        var capsule = Instantiate(balls[array].prefab, waypoints[curWaypoint].position + randomPos, Quaternion.identity).GetComponent<Capsule>();
        capsule.SetQuality(array);
        // Wraps the index: with 3 waypoints and a start of 2, spawns land on 2, 0, 1, 2 and so on.
        if (curWaypoint < waypoints.Length - 1)
        {
            curWaypoint++;
        }
        else
        {
            curWaypoint = 0;
        }
    }

    private IEnumerator DestroyBlocker()
    {
        yield return new WaitForSeconds(1);
        Destroy(spawnBlocker);
    }
}
