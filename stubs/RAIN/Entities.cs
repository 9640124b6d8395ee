// Stand-in for the RAIN AI plug-in's entities (RAIN.Entities, RAIN.Entities.Aspects): an
// EntityRig makes its GameObject a sensed entity with named aspects (points on it).
using System;
using System.Collections.Generic;
using RAIN.Entities.Aspects;
using UnityEngine;

namespace RAIN.Entities
{
    [Serializable]
    public class Entity
    {
        public GameObject Form;
        public List<RAINAspect> Aspects = new List<RAINAspect>();
        public bool IsActive = true;

        public void AddAspect(RAINAspect aspect)
        {
            aspect.Entity = this;
            Aspects.Add(aspect);
        }

        public RAINAspect GetAspect(string aspectName)
        {
            return Aspects.Find(a => a.AspectName == aspectName);
        }

        /// <summary>No sensor senses the entity afterwards.</summary>
        public void DeactivateEntity()
        {
            IsActive = false;
        }
    }

    public class EntityRig : MonoBehaviour
    {
        public Entity Entity = new Entity();

        void Awake()
        {
            Entity.Form = gameObject;
        }
    }
}

namespace RAIN.Entities.Aspects
{
    [Serializable]
    public class RAINAspect
    {
        public string AspectName;
        /// <summary>World offset from the entity's form.</summary>
        public Vector3 Offset;
        public Entity Entity;

        public RAINAspect() { }
        public RAINAspect(string aspectName, Vector3 offset) { AspectName = aspectName; Offset = offset; }

        public Vector3 Position => Entity.Form.transform.position + Offset;
    }
}
