// Stands in for the Behave behaviour-tree runtime: the base class of the generated trees.
using System;

namespace Behave.Runtime
{
    /// <summary>
    /// A generated tree overrides the abstract members; its nodes keep their state in the fields
    /// below. Sub-trees are ticked with the root tree as sender, so the state they reach through
    /// sender is public.
    /// </summary>
    public abstract class Tree
    {
        private IAgent _agent;

        protected Tree()
        {
        }

        public abstract Type LibraryActions { get; }
        public abstract int[] SupportedActions { get; }
        public abstract float Frequency { get; }
        public abstract string Name { get; }
        public abstract int DataSize { get; }
        public abstract bool DebugAvailable { get; }
        public abstract byte[] AssetData { get; }
        public abstract bool Plugged { get; set; }

        public abstract BehaveResult Tick(IAgent agent, Tree sender, object data);
        public abstract void Reset(IAgent agent, Tree sender, object data);
        public abstract BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter);
        public abstract void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter);
        public abstract bool SetInitForward(int id, TickForward forward);
        public abstract bool SetTickForward(int id, TickForward forward);
        public abstract bool SetResetForward(int id, ResetForward forward);
        public abstract void ResetForwards(object target);
        public abstract void ReflectForwards(object target);

        /// <summary>Set by the debugger when it registers the tree; 0 until then.</summary>
        public int ID { get; internal set; }

        public IAgent ActiveAgent { get; protected set; }
        public object ActiveData { get; protected set; }
        public int ActiveContext { get; set; }
        public int LastTickedAction { get; set; }
        public int LastTicked { get; set; }
        public float ActiveFloatParameter { get; protected set; }

        protected string ActiveStringParameter { get; set; }
        protected int ActiveID { get; set; }
        protected int LastTickedDecorator { get; set; }
        protected int ActiveComponent { get; set; }
        protected bool TickInit { get; set; }
        protected bool TickActive { get; set; }
        protected bool ResetRequest { get; set; }
        protected float LastTickTime { get; set; }
        protected Tree ActiveReferenceTree { get; set; }
        protected ICollection ActiveCollection { get; set; }

        /// <summary>Keeps the agent that Tick() ticks.</summary>
        protected void Init(IAgent agent)
        {
            _agent = agent;
        }

        /// <summary>Ticks the agent given to Init once, with this tree as the root.</summary>
        public BehaveResult Tick()
        {
            return Tick(_agent, this, null);
        }

        /// <summary>
        /// Binds target's methods "Init" + name, "Tick" + name and "Reset" + name, where present,
        /// as the forwards of action id.
        /// </summary>
        protected void ReflectForwards(object target, int id, string name)
        {
            var init = (TickForward)Delegate.CreateDelegate(typeof(TickForward), target, "Init" + name, false, false);
            if (init != null)
            {
                SetInitForward(id, init);
            }
            var tick = (TickForward)Delegate.CreateDelegate(typeof(TickForward), target, "Tick" + name, false, false);
            if (tick != null)
            {
                SetTickForward(id, tick);
            }
            var reset = (ResetForward)Delegate.CreateDelegate(typeof(ResetForward), target, "Reset" + name, false, false);
            if (reset != null)
            {
                SetResetForward(id, reset);
            }
        }
    }
}
