// Stand-in for the RAIN AI plug-in's perception (RAIN.Perception, RAIN.Perception.Sensors): an
// AI's named sensors, each sensing the aspects of active entities within its range of the body.
using System;
using System.Collections.Generic;
using RAIN.Core;
using RAIN.Entities;
using RAIN.Entities.Aspects;
using RAIN.Perception.Sensors;
using UnityEngine;

namespace RAIN.Perception.Sensors
{
    [Serializable]
    public class RAINSensor
    {
        /// <summary>ALL: every match.</summary>
        public enum MatchType { ALL }

        public string SensorName;
        public float Range;

        public RAINSensor() { }
        public RAINSensor(string sensorName, float range) { SensorName = sensorName; Range = range; }
    }
}

namespace RAIN.Perception
{
    [Serializable]
    public class Senses
    {
        public List<RAINSensor> Sensors = new List<RAINSensor>();
        public AI AI;

        public IList<RAINAspect> Sense(string sensorName, string aspectName, RAINSensor.MatchType matchType)
        {
            List<RAINAspect> found = new List<RAINAspect>();
            RAINSensor sensor = Sensors.Find(s => s.SensorName == sensorName);
            if (sensor == null)
            {
                return found;
            }
            // Only the distance from the body's position decides what is sensed in this stub;
            // RAIN's visual sensors can also apply a view angle and a line-of-sight test.
            Vector3 eye = AI.Body.transform.position;
            foreach (EntityRig rig in UnityEngine.Object.FindObjectsOfType<EntityRig>())
            {
                RAINAspect aspect = rig.Entity.GetAspect(aspectName);
                if (rig.Entity.IsActive && aspect != null && Vector3.Distance(eye, aspect.Position) <= sensor.Range)
                {
                    found.Add(aspect);
                }
            }
            return found;
        }
    }
}
