// Stand-in for the Unity engine: UnityEngine.RuntimeAnimatorController (states built by the host), headless.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<(string Name, float Length, string Next, StateMachineBehaviour[] Behaviours)> States =
            new List<(string, float, string, StateMachineBehaviour[])>();

        /// <summary>Not a Unity API. The first state added is the entry state; next == null: the state loops.</summary>
        public RuntimeAnimatorController AddState(string name, float length, string next, params StateMachineBehaviour[] behaviours)
        {
            States.Add((name, length, next, behaviours ?? new StateMachineBehaviour[0]));
            return this;
        }

        internal int IndexOf(string name) => States.FindIndex(s => s.Name == name);
    }
}
