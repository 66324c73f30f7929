// Stand-in for Behavior Designer's GlobalVariables (BehaviorDesigner.Runtime): the project's shared
// variables that every tree sees. The project's variables asset is not in the repository; the
// stand-in holds the one variable the game reads from it, m_allNextTarget (the move targets taken).
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
    public class GlobalVariables
    {
        private static GlobalVariables s_instance;

        private readonly Dictionary<string, SharedVariable> m_variables = new Dictionary<string, SharedVariable>();

        static GlobalVariables()
        {
            UnityEngine.Engine.Resetting += () => s_instance = null;
        }

        private GlobalVariables()
        {
            SetVariable("m_allNextTarget", new SharedVec3List());
        }

        public static GlobalVariables Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new GlobalVariables();
                }
                return s_instance;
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
    }
}
