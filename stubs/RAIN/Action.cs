// Stand-in for the RAIN AI plug-in's custom actions (RAIN.Action): the base class a behaviour
// tree's action node runs, its results and the attribute that names it.
using System;
using RAIN.Core;

namespace RAIN.Action
{
    public enum ActionResult { SUCCESS, FAILURE, RUNNING }

    [AttributeUsage(AttributeTargets.Class)]
    public class RAINActionAttribute : Attribute
    {
        public string Name;

        public RAINActionAttribute() { }
        public RAINActionAttribute(string name) { Name = name; }
    }

    /// <summary>
    /// An action node calls Start when it starts, Execute on each tick until the result is not
    /// RUNNING, then Stop. Each AI runs its own copy of the action the tree was built with.
    /// </summary>
    public class RAINAction
    {
        public virtual void Start(AI ai) { }
        public virtual ActionResult Execute(AI ai) { return ActionResult.SUCCESS; }
        public virtual void Stop(AI ai) { }

        internal RAINAction Copy() { return (RAINAction)MemberwiseClone(); }
    }
}
