/*
 * Serializable level setup pairing the sniper's start transform, read through Position and
 * Rotation, with the level's spawners.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSpawner
{
    public Transform Sniper;
    public Spawner[] Spawners;
    public Vector3 Position
    {
        get { return Sniper.position; }
    }
    public Quaternion Rotation
    {
        get { return Sniper.rotation; }
    }
}
