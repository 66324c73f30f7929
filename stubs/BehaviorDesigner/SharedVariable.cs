// Stand-in for Behavior Designer's shared variables (BehaviorDesigner.Runtime): a named value that
// trees and tasks read and write, typed by SharedVariable<T>; SharedVec3List holds a list of points.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public string Name { get; set; }

        public abstract object GetValue();

        public abstract void SetValue(object value);

        internal SharedVariable Copy()
        {
            return (SharedVariable)MemberwiseClone();
        }
    }

    public class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            Value = (T)value;
        }
    }

    public class SharedVec3List : SharedVariable<List<Vector3>>
    {
        public SharedVec3List()
        {
            Value = new List<Vector3>();
        }
    }
}
