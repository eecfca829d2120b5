// Stand-in for Thread Ninja's Task: the routine runs as an ordinary coroutine on the main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CielaSpike
{
    public class Task : IEnumerator
    {
        private static readonly List<Task> running = new List<Task>();

        static Task()
        {
            EngineHost.AddBusyCheck(AnyRunning);
        }

        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        private object current;

        internal Task(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            routines.Push(routine);
            State = TaskState.Init;
        }

        public TaskState State { get; private set; }

        public Exception Exception { get; private set; }

        public object Current
        {
            get { return current; }
        }

        public void Cancel()
        {
            if (IsRunning)
            {
                Finish(TaskState.Cancelled);
            }
        }

        // Yielded by a coroutine to wait until the task has ended.
        public IEnumerator Wait()
        {
            return new WaitForTask(this);
        }

        private bool IsRunning
        {
            get
            {
                if ((State == TaskState.Init || State == TaskState.Running) && (owner == null || !owner.gameObject.activeInHierarchy))
                {
                    Finish(TaskState.Cancelled);
                }
                return State == TaskState.Init || State == TaskState.Running;
            }
        }

        // Steps the routine, running nested routines itself so an exception anywhere ends the task
        // with State Error; Ninja jumps go on at once, other yields go to the engine.
        public bool MoveNext()
        {
            if (State == TaskState.Init)
            {
                State = TaskState.Running;
                running.Add(this);
            }
            current = null;
            while (State == TaskState.Running)
            {
                if (routines.Count == 0)
                {
                    Finish(TaskState.Done);
                    break;
                }
                IEnumerator top = routines.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Exception = e;
                    Debug.LogException(e);
                    Finish(TaskState.Error);
                    break;
                }
                if (!moved)
                {
                    routines.Pop();
                    continue;
                }
                object yielded = top.Current;
                // Thread Ninja moves the routine to a worker thread on JumpBack and back to the
                // main thread on JumpToUnity; here neither changes thread, so work meant for the
                // worker runs inside the frame on the main thread.
                if (yielded == Ninja.JumpBack || yielded == Ninja.JumpToUnity)
                {
                    continue;
                }
                if (yielded is IEnumerator && !(yielded is CustomYieldInstruction))
                {
                    routines.Push((IEnumerator)yielded);
                    continue;
                }
                current = yielded;
                return true;
            }
            return false;
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }

        private void Finish(TaskState state)
        {
            State = state;
            routines.Clear();
            running.Remove(this);
        }

        private static bool AnyRunning()
        {
            foreach (Task task in running.ToArray())
            {
                if (task.IsRunning)
                {
                    return true;
                }
            }
            return false;
        }

        private sealed class WaitForTask : CustomYieldInstruction
        {
            private readonly Task task;

            public WaitForTask(Task task)
            {
                this.task = task;
            }

            public override bool keepWaiting
            {
                get { return task.IsRunning; }
            }
        }
    }
}
