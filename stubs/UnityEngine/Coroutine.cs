// Stand-in for the Unity engine: UnityEngine.Coroutine and its stepping, headless.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        private const float Epsilon = 1e-5f;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private int _frame;
        private float _wait;
        internal readonly MonoBehaviour Owner;
        internal readonly string Method;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Owner = owner;
            Method = method;
            _stack.Push(routine);
            Engine.Coroutines.Add(this);
            Step();
        }

        /// <summary>Once a frame, after Update: resumes when what it yielded is over.</summary>
        internal void Update()
        {
            if (Done || _frame == Time.frameCount)
            {
                return;
            }
            if (_wait > Epsilon && (_wait -= Time.deltaTime) > Epsilon)
            {
                return;
            }
            Step();
        }

        private void Step()
        {
            _frame = Time.frameCount;
            _wait = 0;
            while (!Done)
            {
                var top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Log(e);
                    Done = true;
                    return;
                }
                if (Done)
                {
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    Done = _stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        _stack.Push(nested);
                        break;
                    case WaitForSeconds wait:
                        _wait = wait.Seconds;
                        return;
                    // Any other yielded value, a Coroutine from StartCoroutine included, resumes
                    // on the next frame, whereas Unity waits for a yielded Coroutine to finish.
                    default:
                        return;
                }
            }
        }
    }
}
