/*
 * Spawns one randomly chosen buff prefab at a random spot on the ground plane, then waits
 * spawnRate seconds of game time before spawning again.
 */
using UnityEngine;

public class BuffSpawnController : MonoBehaviour
{
    public GameObject[] buffs;
    public float spaceL = -5;
    public float spaceR = 5;
    private Vector3 spawnPlace = new Vector3(0, 0.5f, 0);
    public float spawnRate = 20;
    private float RandX;
    private float RandZ;
    private float cooldown = 0;

    private void FixedUpdate()
    {
        if (Time.time > cooldown)
        {
            cooldown = Time.time + spawnRate;
            RandX = Random.Range(spaceL, spaceR);
            RandZ = Random.Range(spaceL, spaceR);
            spawnPlace = new Vector3(RandX, 0, RandZ);

            // The int overload of Random.Range excludes its max, so any index is valid, but buffs
            // must hold at least one prefab.
            Instantiate(buffs[Random.Range(0, buffs.Length)], spawnPlace, Quaternion.identity);
        }
    }
}
