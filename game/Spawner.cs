/*
 * Spawns one AI prefab at its waypoint route's position and stores the route GameObject in the
 * spawned RAIN AI's working memory under WapointVariable. If the prefab has no AIRig, the enemy
 * still spawns but gets no route.
 */
using RAIN.Core;
using UnityEngine;

[System.Serializable]
public class Spawner
{
    public GameObject WaypointRoute;
    public GameObject AI;
    public string WapointVariable = "WaypointRoute";

    public Spawner()
    {
    }

    public void Spawn()
    {
        GameObject instance = GameObject.Instantiate(AI, WaypointRoute.transform.position, Quaternion.identity);
        AIRig rigAI = instance.GetComponentInChildren<AIRig>();
        if (rigAI != null)
        {
            rigAI.AI.WorkingMemory.SetItem<GameObject>(WapointVariable, WaypointRoute);
        }
    }

}
