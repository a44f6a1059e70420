// The host's side of the Unity stand-in, not Unity's API: what the engine does between frames
// (Awake, Start, coroutines, pause and focus messages) and what a scene file does (serialized
// fields), driven by the start and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Calls Start once on each new behaviour (an IEnumerator Start runs as a coroutine), then
		/// steps each coroutine that was waiting before this frame once.
		/// </summary>
		public static void Frame()
		{
			List<Coroutine> waiting = new List<Coroutine>(coroutines);
			List<MonoBehaviour> starting = new List<MonoBehaviour>(unstarted);
			unstarted.Clear();
			foreach (MonoBehaviour behaviour in starting)
			{
				IEnumerator routine = behaviour ? Call(behaviour, "Start") as IEnumerator : null;
				if (routine != null)
				{
					behaviour.StartCoroutine(routine);
				}
			}
			foreach (Coroutine coroutine in waiting)
			{
				if (coroutine.Owner)
				{
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.Done || !coroutine.Owner);
		}

		public static void Pause(bool pause)
		{
			Send("OnApplicationPause", pause);
		}

		public static void Focus(bool focus)
		{
			Send("OnApplicationFocus", focus);
		}

		/// <summary>
		/// Sets a serialized field, as a scene file does.
		/// </summary>
		public static void Set(Object target, string field, object value)
		{
			target.GetType().GetField(field, Members).SetValue(target, value);
		}

		/// <summary>
		/// Destroys every object and coroutine, for tests.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject obj in objects)
			{
				Object.Destroy(obj);
			}
			objects.Clear();
			behaviours.Clear();
			unstarted.Clear();
			coroutines.Clear();
		}

		internal static void Add(GameObject obj)
		{
			objects.Add(obj);
		}

		internal static void Add(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (!ReferenceEquals(behaviour, null))
			{
				behaviours.Add(behaviour);
				unstarted.Add(behaviour);
				Call(behaviour, "Awake");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(owner, routine);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		private static void Send(string message, bool value)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour)
				{
					Call(behaviour, message, value);
				}
			}
		}

		private static object Call(MonoBehaviour behaviour, string method, params object[] args)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method, Members);
			return (info != null) ? info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null) : null;
		}
	}
}
