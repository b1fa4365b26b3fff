// A plain stand-in of the Unity engine (not Unity's code): what the engine does between the
// scripts. The host (the example, the tests) runs frames here, and reads what was shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Steps;
            public string Method;
            public float WakeAt;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Routine> invokes = new List<Routine>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Simulated seconds that one frame advances.</summary>
        public static float FrameTime { get; set; } = 0.02f;
        /// <summary>
        /// Advances by exactly FrameTime per Frame, whereas in Unity frame durations follow real
        /// time.
        /// </summary>
        public static float Time { get; private set; }
        /// <summary>Every line printed for what a person would see or hear.</summary>
        public static List<string> Shown { get; } = new List<string>();
        internal static bool Loading { get; set; }

        public static void Show(string line)
        {
            Shown.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>
        /// One frame: a pending scene load, Start for behaviours that have not started, Update,
        /// then due coroutines and Invoke calls.
        /// </summary>
        public static void Frame()
        {
            SceneManager.LoadPending();
            Time += FrameTime;
            foreach (MonoBehaviour behaviour in Running())
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator steps)
                        StartCoroutine(behaviour, steps);
                }
            foreach (MonoBehaviour behaviour in Running())
                if (behaviour.started && Runs(behaviour))
                    Call(behaviour, "Update");
            foreach (Routine routine in routines.ToArray())
                if (routines.Contains(routine) && Time + 0.0001f >= routine.WakeAt)
                    Step(routine);
            foreach (Routine invoke in invokes.ToArray())
                if (Time + 0.0001f >= invoke.WakeAt)
                {
                    invokes.Remove(invoke);
                    if (!invoke.Owner.destroyed)
                        Call(invoke.Owner, invoke.Method);
                }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>Destroys every object and forgets scenes, coroutines and what was shown.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in GameObject.all.ToArray())
                if (!gameObject.destroyed)
                    Object.Destroy(gameObject);
            routines.Clear();
            invokes.Clear();
            Shown.Clear();
            SceneManager.Reset();
            Input.Reset();
            Time = 0;
        }

        private static List<MonoBehaviour> Running() =>
            GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken && Runs(b)).ToList();

        private static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void Activate(Component component)
        {
            if (!(component is MonoBehaviour behaviour))
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                Call(behaviour, "OnEnable");
        }

        internal static void Deactivate(Component component)
        {
            if (!(component is MonoBehaviour behaviour) || !behaviour.awoken)
                return;
            StopCoroutines(behaviour);
            if (behaviour.enabled)
                Call(behaviour, "OnDisable");
        }

        /// <summary>Calls a message by name, private or public; an exception is logged, as Unity does.</summary>
        internal static object Call(Component target, string name, object argument = null)
        {
            string key = target.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = target.GetType(); method == null && type != null; type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException error)
            {
                Show("Exception: " + error.InnerException.Message);
                Console.Error.WriteLine(error.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { Owner = owner, Steps = steps };
            routines.Add(routine);
            Step(routine);
            // The returned Coroutine is a fresh empty object not tied to the routine just started,
            // whereas Unity's handle identifies its coroutine and can be passed to StopCoroutine.
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.Owner == owner);

        private static void Step(Routine routine)
        {
            if (!routine.Steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.Steps.Current as WaitForSeconds;
            // Anything yielded other than WaitForSeconds, including a nested coroutine or an
            // AsyncOperation, resumes on the next frame in this stub, whereas Unity waits for that
            // coroutine or operation to finish.
            routine.WakeAt = Time + (wait != null ? wait.Seconds : FrameTime);
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time)
        {
            invokes.Add(new Routine { Owner = owner, Method = name, WakeAt = Time + time });
        }

        /// <summary>
        /// Unity's serialized defaults: every public or [SerializeField] field that is not an engine
        /// object reference gets "" for a string, an empty list or array, or a new serializable
        /// class or struct.
        /// </summary>
        internal static void SetDefaults(object target, int depth)
        {
            for (Type type = target.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
                        continue;
                    object value = field.GetValue(target);
                    if (value == null || (field.FieldType.IsValueType && Serializable(field.FieldType)))
                        value = DefaultOf(field.FieldType, value, depth);
                    if (value != null)
                        field.SetValue(target, value);
                }
        }

        private static bool Serializable(Type type) => type.IsSerializable && !type.IsPrimitive && !type.IsEnum
            && !typeof(Object).IsAssignableFrom(type) && !type.FullName.StartsWith("System.") && type.Assembly != typeof(Object).Assembly
            || typeof(Events.UnityEventBase).IsAssignableFrom(type);

        private static object DefaultOf(Type type, object value, int depth)
        {
            if (type == typeof(string))
                return "";
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(type);
            if (!Serializable(type) || type.IsAbstract || depth > 7)
                return null;
            value = value ?? (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : FormatterServices.GetUninitializedObject(type));
            if (!(value is Events.UnityEventBase))
                SetDefaults(value, depth + 1);
            return value;
        }
    }
}
