// Stand-in for the Unity engine: the player loop and coroutines. The host (the example, or a test)
// calls RunFrame once per frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal object _wait;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public static class EngineLoop
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();

        internal static void Register(GameObject gameObject)
        {
            _objects.Add(gameObject);
        }

        internal static void Unregister(GameObject gameObject)
        {
            _objects.Remove(gameObject);
        }

        internal static IEnumerable<GameObject> Objects
        {
            get { return _objects; }
        }

        // One frame: Start for new behaviours, Update, coroutines waiting a frame, then end of frame.
        public static void RunFrame()
        {
            Time.Advance();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour._started || !behaviour.IsRunning)
                    continue;
                behaviour._started = true;
                IEnumerator routine = behaviour.Send("Start") as IEnumerator;
                if (routine != null)
                    behaviour.StartCoroutine(routine);
            }
            // Only Start and Update are sent. Unlike Unity, there is no LateUpdate or FixedUpdate.
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.IsRunning)
                    behaviour.Send("Update");
            }
            Resume(false);
            Resume(true);
        }

        public static void SendApplicationPause(bool pause)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.IsRunning)
                    behaviour.Send("OnApplicationPause", pause);
            }
        }

        public static void DestroyAll()
        {
            foreach (GameObject gameObject in _objects.ToArray())
                Object.Destroy(gameObject);
            _coroutines.Clear();
        }

        // Runs the routine to its first yield at once, as Unity does.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            Step(coroutine);
            if (!coroutine._done)
                _coroutines.Add(coroutine);
            return coroutine;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in _objects.ToArray())
            {
                foreach (Component component in gameObject._components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null)
                        behaviours.Add(behaviour);
                }
            }
            return behaviours;
        }

        private static void Step(Coroutine coroutine)
        {
            if (coroutine._owner == null || !coroutine._routine.MoveNext())
            {
                coroutine._done = true;
                return;
            }
            coroutine._wait = coroutine._routine.Current;
        }

        // Resumes the routines that were waiting for this point when it began; a routine that waits
        // on another resumes as soon as that one has finished.
        private static void Resume(bool endOfFrame)
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                // Any other yielded value resumes after one frame. Unity instead honours waits
                // such as WaitForSeconds.
                if (coroutine._done || coroutine._wait is Coroutine || (coroutine._wait is WaitForEndOfFrame) != endOfFrame)
                    continue;
                Step(coroutine);
                ResumeWaiters();
            }
            ResumeWaiters();
            _coroutines.RemoveAll(coroutine => coroutine._done);
        }

        private static void ResumeWaiters()
        {
            bool resumed = true;
            while (resumed)
            {
                resumed = false;
                foreach (Coroutine coroutine in _coroutines.ToArray())
                {
                    Coroutine awaited = coroutine._wait as Coroutine;
                    if (!coroutine._done && awaited != null && awaited._done)
                    {
                        Step(coroutine);
                        resumed = true;
                    }
                }
            }
        }
    }
}
