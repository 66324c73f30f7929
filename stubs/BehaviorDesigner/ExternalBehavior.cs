// Stand-in for Behavior Designer's ExternalBehavior (BehaviorDesigner.Runtime): a tree asset
// shared by the BehaviorTrees that use it: the tasks it runs, in order, and its variables. Each
// tree runs its own copies of the tasks.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
    public class ExternalBehavior : UnityEngine.Object
    {
        public readonly List<Task> Tasks = new List<Task>();

        public readonly List<SharedVariable> Variables = new List<SharedVariable>();
    }
}
