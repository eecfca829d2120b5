// Stand-in for Thread Ninja's Ninja yield markers: everything runs on the main thread, so a jump goes on at once.
using UnityEngine;

namespace CielaSpike
{
    public static class Ninja
    {
        public static readonly object JumpBack = new Jump();

        public static readonly object JumpToUnity = new Jump();

        private sealed class Jump : CustomYieldInstruction
        {
            public override bool keepWaiting
            {
                get { return false; }
            }
        }
    }
}
