// Stand-in for the RAIN AI plug-in's behaviour trees (RAIN.BehaviorTrees), reduced to the node
// kinds the guard's tree uses: sequence, selector, action, constraint and repeat.
using System;
using RAIN.Action;
using RAIN.Core;

namespace RAIN.BehaviorTrees
{
    /// <summary>
    /// A node starts on its first tick, runs while it returns RUNNING, and stops (and starts
    /// afresh on its next tick) once it returns SUCCESS or FAILURE, or its parent stops it.
    /// </summary>
    [Serializable]
    public abstract class BTNode
    {
        [NonSerialized] private bool _running;

        public ActionResult Tick(AI ai)
        {
            if (!_running)
            {
                _running = true;
                OnStart(ai);
            }
            ActionResult result = Run(ai);
            if (result != ActionResult.RUNNING)
            {
                Stop(ai);
            }
            return result;
        }

        public void Stop(AI ai)
        {
            if (_running)
            {
                _running = false;
                OnStop(ai);
            }
        }

        protected virtual void OnStart(AI ai) { }
        protected abstract ActionResult Run(AI ai);
        protected virtual void OnStop(AI ai) { }
    }

    /// <summary>
    /// Runs its children in order within a tick while they return Proceed; any other result
    /// ends it with that result; past the last child it returns Proceed.
    /// </summary>
    [Serializable]
    public abstract class BTComposite : BTNode
    {
        public BTNode[] Children;
        [NonSerialized] private int _current;

        protected abstract ActionResult Proceed { get; }

        protected override void OnStart(AI ai) { _current = 0; }

        protected override ActionResult Run(AI ai)
        {
            for (; _current < Children.Length; _current++)
            {
                ActionResult result = Children[_current].Tick(ai);
                if (result != Proceed)
                {
                    return result;
                }
            }
            return Proceed;
        }

        protected override void OnStop(AI ai)
        {
            foreach (BTNode child in Children)
            {
                child.Stop(ai);
            }
        }
    }

    /// <summary>Succeeds when all children succeed; fails at the first failure.</summary>
    [Serializable]
    public class BTSequence : BTComposite
    {
        public BTSequence(params BTNode[] children) { Children = children; }
        protected override ActionResult Proceed => ActionResult.SUCCESS;
    }

    /// <summary>Succeeds at the first child that succeeds; fails when all fail.</summary>
    [Serializable]
    public class BTSelector : BTComposite
    {
        public BTSelector(params BTNode[] children) { Children = children; }
        protected override ActionResult Proceed => ActionResult.FAILURE;
    }

    /// <summary>
    /// Runs a RAINAction: Start when the node starts, Execute each tick, Stop when it ends. Each
    /// AI runs its own copy of the given action, made when the node first starts.
    /// </summary>
    [Serializable]
    public class BTAction : BTNode
    {
        public RAINAction Action;
        [NonSerialized] private RAINAction _instance;

        public BTAction(RAINAction action) { Action = action; }

        protected override void OnStart(AI ai)
        {
            if (_instance == null)
            {
                _instance = Action.Copy();
            }
            _instance.Start(ai);
        }

        protected override ActionResult Run(AI ai) { return _instance.Execute(ai); }

        protected override void OnStop(AI ai) { _instance.Stop(ai); }
    }

    /// <summary>
    /// Runs its child while the working-memory bool Variable equals Value; checked each tick,
    /// otherwise it stops the child and fails.
    /// </summary>
    [Serializable]
    public class BTConstraint : BTNode
    {
        public string Variable;
        public bool Value;
        public BTNode Child;

        public BTConstraint(string variable, bool value, BTNode child) { Variable = variable; Value = value; Child = child; }

        protected override ActionResult Run(AI ai)
        {
            if (ai.WorkingMemory.GetItem<bool>(Variable) != Value)
            {
                Child.Stop(ai);
                return ActionResult.FAILURE;
            }
            return Child.Tick(ai);
        }

        protected override void OnStop(AI ai) { Child.Stop(ai); }
    }

    /// <summary>Ticks its child once a tick, starting it again after each end; never ends.</summary>
    [Serializable]
    public class BTRepeat : BTNode
    {
        public BTNode Child;

        public BTRepeat(BTNode child) { Child = child; }

        protected override ActionResult Run(AI ai)
        {
            Child.Tick(ai);
            return ActionResult.RUNNING;
        }

        protected override void OnStop(AI ai) { Child.Stop(ai); }
    }
}
