// Stand-in for Behavior Designer's BehaviorTree (BehaviorDesigner.Runtime): the component that runs
// a tree. It starts when the component starts or is enabled again, and stops when disabled. While
// running it updates its tasks in order each frame: a task that answers Running is updated again
// next frame, Success moves on to the next task in the same frame, and Failure or the end of the
// list ends the pass; the next frame starts the list again.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        private ExternalBehavior m_external;

        // Run state, not copied when the object is instantiated.
        private readonly Dictionary<string, SharedVariable> m_variables = new Dictionary<string, SharedVariable>();
        [System.NonSerialized]
        private bool m_variablesLoaded;
        [System.NonSerialized]
        private List<Task> m_tasks;
        [System.NonSerialized]
        private int m_current;
        [System.NonSerialized]
        private bool m_taskStarted;
        [System.NonSerialized]
        private bool m_executing;
        [System.NonSerialized]
        private bool m_initialized;

        public ExternalBehavior ExternalBehavior
        {
            get { return m_external; }
            set
            {
                DisableBehavior();
                m_external = value;
                m_tasks = null;
                m_variablesLoaded = false;
            }
        }

        public void EnableBehavior()
        {
            if (m_executing)
            {
                return;
            }
            m_tasks = new List<Task>();
            if (m_external != null && !m_variablesLoaded)
            {
                m_variablesLoaded = true;
                foreach (SharedVariable variable in m_external.Variables)
                {
                    if (variable.Name != null)
                    {
                        m_variables[variable.Name] = variable.Copy();
                    }
                }
            }
            if (m_external != null)
            {
                foreach (Task task in m_external.Tasks)
                {
                    m_tasks.Add(task.CloneFor(this));
                }
            }
            m_executing = true;
            m_current = 0;
            m_taskStarted = false;
            List<Task> tasks = m_tasks;
            foreach (Task task in tasks)
            {
                task.OnAwake();
                if (m_tasks != tasks)
                {
                    return;
                }
            }
        }

        public void DisableBehavior()
        {
            if (!m_executing)
            {
                return;
            }
            m_executing = false;
            if (m_taskStarted && m_tasks != null && m_current < m_tasks.Count)
            {
                m_taskStarted = false;
                m_tasks[m_current].OnEnd();
            }
        }

        public SharedVariable GetVariable(string name)
        {
            SharedVariable variable;
            return name != null && m_variables.TryGetValue(name, out variable) ? variable : null;
        }

        public void SetVariable(string name, SharedVariable item)
        {
            item.Name = name;
            m_variables[name] = item;
        }

        // Sets the named variable's value; a name the tree does not have yet gets a new variable.
        public void SetVariableValue(string name, object value)
        {
            SharedVariable item = value as SharedVariable;
            if (item != null)
            {
                SetVariable(name, item.Copy());
                return;
            }
            SharedVariable variable = GetVariable(name);
            if (variable == null)
            {
                SetVariable(name, new SharedVariable<object> { Value = value });
                return;
            }
            variable.SetValue(value);
        }

        private void Start()
        {
            m_initialized = true;
            EnableBehavior();
        }

        private void OnEnable()
        {
            if (m_initialized)
            {
                EnableBehavior();
            }
        }

        private void OnDisable()
        {
            DisableBehavior();
        }

        private void Update()
        {
            List<Task> tasks = m_tasks;
            if (!m_executing || tasks == null || tasks.Count == 0)
            {
                return;
            }
            while (m_executing && m_tasks == tasks)
            {
                Task task = tasks[m_current];
                if (!m_taskStarted)
                {
                    m_taskStarted = true;
                    task.OnStart();
                }
                TaskStatus status = task.OnUpdate();
                if (status == TaskStatus.Running || !m_executing || m_tasks != tasks)
                {
                    return;
                }
                m_taskStarted = false;
                task.OnEnd();
                if (status == TaskStatus.Failure || m_current == tasks.Count - 1)
                {
                    m_current = 0;
                    return;
                }
                m_current++;
            }
        }
    }
}
