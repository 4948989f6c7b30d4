// Stand-in for Unity's UnityEngine.Coroutine: a running routine of a MonoBehaviour. Yields: null (next
// frame), WaitForSeconds (scaled time), another Coroutine or an AsyncOperation (until done), an
// IEnumerator (run as a nested routine; CustomYieldInstruction is one); anything else waits a frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _Owner;
        readonly Stack<IEnumerator> _Stack = new Stack<IEnumerator>();
        internal bool _Done;
        int _Frame;
        float _Time;
        Coroutine _Wait;
        AsyncOperation _Operation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _Owner = owner;
            _Stack.Push(routine);
        }

        internal bool Ready => Time.frameCount >= _Frame && Time.time >= _Time
            && (_Wait == null || _Wait._Done) && (_Operation == null || _Operation.isDone);

        internal void Stop()
        {
            _Done = true;
            _Stack.Clear();
        }

        internal void Step()
        {
            _Wait = null;
            _Operation = null;
            _Time = float.MinValue;
            while (_Stack.Count > 0)
            {
                var routine = _Stack.Peek();
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (_Done) return;
                if (!more)
                {
                    _Stack.Pop();
                    continue;
                }
                var y = routine.Current;
                _Frame = Time.frameCount + 1;
                if (y is WaitForSeconds w) _Time = Time.time + w._Seconds;
                else if (y is Coroutine c) _Wait = c;
                else if (y is AsyncOperation op) _Operation = op;
                else if (y is IEnumerator nested)
                {
                    _Stack.Push(nested);
                    continue;
                }
                return;
            }
            _Done = true;
        }
    }
}
