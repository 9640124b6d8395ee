// Stand-in for the RAIN AI plug-in's core (RAIN.Core): the AIRig component, the AI it runs
// (working memory, senses, motor, custom elements, behaviour tree) and the custom element base.
using System;
using System.Collections.Generic;
using RAIN.Action;
using RAIN.BehaviorTrees;
using RAIN.Motion;
using RAIN.Perception;
using UnityEngine;

namespace RAIN.Core
{
    /// <summary>
    /// Named values of one AI. A missing name reads as null (or the type's default).
    /// </summary>
    [Serializable]
    public class WorkingMemory
    {
        private Dictionary<string, object> _items = new Dictionary<string, object>();

        public object GetItem(string name)
        {
            object value;
            return name != null && _items.TryGetValue(name, out value) ? value : null;
        }

        public T GetItem<T>(string name)
        {
            return GetItem(name) is T value ? value : default(T);
        }

        public void SetItem<T>(string name, T value)
        {
            _items[name] = value;
        }
    }

    /// <summary>
    /// Base of the game's own AI parts; AIInit runs once the AI starts, with AI set.
    /// </summary>
    [Serializable]
    public class CustomAIElement
    {
        public AI AI;

        public virtual void AIInit() { }
    }

    [Serializable]
    public class AI
    {
        public WorkingMemory WorkingMemory = new WorkingMemory();
        public Senses Senses = new Senses();
        public Motor Motor = new Motor();
        public List<CustomAIElement> CustomElements = new List<CustomAIElement>();
        /// <summary>Root of the behaviour tree; the tree ends when the root ends.</summary>
        public BTNode Behavior;
        public GameObject Body;
        public float DeltaTime;

        private bool _treeDone;

        public T GetCustomElement<T>() where T : CustomAIElement
        {
            foreach (CustomAIElement element in CustomElements)
            {
                if (element is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public void AIInit(GameObject body)
        {
            Body = body;
            Senses.AI = this;
            Motor.AI = this;
            foreach (CustomAIElement element in CustomElements)
            {
                element.AI = this;
                element.AIInit();
            }
        }

        /// <summary>
        /// One frame: ticks the tree once (actions sense on demand), then turns the motor.
        /// </summary>
        public void Think(float deltaTime)
        {
            DeltaTime = deltaTime;
            if (Behavior != null && !_treeDone)
            {
                _treeDone = Behavior.Tick(this) != ActionResult.RUNNING;
            }
            Motor.Move();
        }
    }

    public class AIRig : MonoBehaviour
    {
        public AI AI = new AI();

        void Awake()
        {
            AI.AIInit(gameObject);
        }

        void Update()
        {
            AI.Think(Time.deltaTime);
        }
    }
}
