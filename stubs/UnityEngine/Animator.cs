// Part of the stand-in for the Unity engine (not engine code): an Animator that keeps its
// parameters, controller and settings; it plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2,
        BasedOnRenderers = 1
    }

    public class Animator : Behaviour
    {
        // Runtime parameter values; read-only so that a copy made by Instantiate starts afresh.
        private readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimatorCullingMode cullingMode { get; set; }

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value)
        {
            m_parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return Get<bool>(name);
        }

        public void SetInteger(string name, int value)
        {
            m_parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            return Get<int>(name);
        }

        public void SetFloat(string name, float value)
        {
            m_parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return Get<float>(name);
        }

        private T Get<T>(string name)
        {
            object value;
            return m_parameters.TryGetValue(name, out value) && value is T ? (T)value : default(T);
        }
    }
}
