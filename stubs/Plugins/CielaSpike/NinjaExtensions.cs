// Stand-in for Thread Ninja's StartCoroutineAsync extension methods on MonoBehaviour.
using System.Collections;
using UnityEngine;

namespace CielaSpike
{
    public static class NinjaExtensions
    {
        public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine, out Task task)
        {
            task = new Task(behaviour, routine);
            return behaviour.StartCoroutine(task);
        }

        public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine)
        {
            Task task;
            return StartCoroutineAsync(behaviour, routine, out task);
        }
    }
}
