// Stand-in for Behavior Designer's task base (BehaviorDesigner.Runtime.Tasks): Task, Action,
// TaskStatus and TaskCategoryAttribute. A task runs inside a BehaviorTree, which gives it its
// owner's gameObject and transform.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running
    }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class TaskCategoryAttribute : System.Attribute
    {
        public TaskCategoryAttribute(string category)
        {
        }
    }

    public abstract class Task
    {
        protected GameObject gameObject;
        protected Transform transform;

        internal BehaviorTree m_owner;

        public virtual void OnAwake()
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        public virtual void OnEnd()
        {
        }

        protected T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // A fresh copy for one tree: the shared asset's task with its settings, bound to the owner.
        internal Task CloneFor(BehaviorTree owner)
        {
            Task copy = (Task)MemberwiseClone();
            copy.m_owner = owner;
            copy.gameObject = owner.gameObject;
            copy.transform = owner.transform;
            return copy;
        }
    }

    public abstract class Action : Task
    {
    }
}
