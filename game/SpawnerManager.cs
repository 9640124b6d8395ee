/*
 * On scene start, spawns every Spawner of the first LevelSpawner entry only. With an empty array,
 * nothing spawns.
 */
using UnityEngine;

public class SpawnerManager : MonoBehaviour
{
    public LevelSpawner[] LevelSpawner;

    public SpawnerManager()
    {
    }

    void Start()
    {
        if (LevelSpawner.Length == 0) return;
        for (int i = 0; i < LevelSpawner[0].Spawners.Length; i++)
        {
            LevelSpawner[0].Spawners[i].Spawn();
        }
    }

}
