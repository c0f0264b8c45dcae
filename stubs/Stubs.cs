// Stand-ins for MelonLoader and Unity: only what the mod and example/Game.cs call.
using System;
using System.Collections;
using System.Threading.Tasks;

namespace MelonLoader
{
    public abstract class MelonMod
    {
        public MelonLogger LoggerInstance { get; } = new MelonLogger();

        public virtual void OnInitializeMelon()
        {
        }

        public virtual void OnUpdate()
        {
        }
    }

    public class MelonLogger
    {
        public void Msg(string text) => Console.WriteLine(text);

        public void Error(string text) => Console.WriteLine(text);
    }

    public static class MelonCoroutines
    {
        private static IEnumerator routine;

        /// <summary>
        /// Keeps only the latest routine, replacing any earlier one, whereas MelonLoader runs every
        /// started coroutine each frame.
        /// </summary>
        public static void Start(IEnumerator coroutine) => routine = coroutine;

        public static bool Tick() => routine != null && routine.MoveNext();
    }
}

namespace UnityEngine
{
    public enum KeyCode
    {
        F8
    }

    public static class Input
    {
        public static KeyCode? KeyDown;

        public static bool GetKeyDown(KeyCode key) => KeyDown == key;
    }

    public class AsyncOperation
    {
        private readonly Task work;

        public AsyncOperation(Task work) => this.work = work;

        public bool isDone => work.IsCompleted;
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(Task.Run(GC.Collect));
    }
}
