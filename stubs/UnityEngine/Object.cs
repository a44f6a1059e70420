// Stand-in for the Unity engine's object model (Object, GameObject, components, coroutines):
// Unity can't run here, so only what the project calls is written, in its plainest working form.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private bool destroyed;

		public string name { get; set; }

		/// <summary>
		/// Destroys at once; a destroyed object compares equal to null from then on.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj)
			{
				obj.DestroyNow();
			}
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		/// <summary>
		/// In this stub only the flag changes, unlike Unity, which also sends OnEnable or OnDisable
		/// to the object's behaviours when its activity changes.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			Engine.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.Find(component => component is T) as T;
		}

		internal void Remove(Component component)
		{
			components.Remove(component);
		}

		/// <summary>
		/// Only this object's own components are destroyed here, unlike Unity, which also destroys
		/// the child objects under its transform; this stub keeps no list of children.
		/// </summary>
		internal override void DestroyNow()
		{
			base.DestroyNow();
			foreach (Component component in components.ToArray())
			{
				component.DestroyNow();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			gameObject.Remove(this);
		}
	}

	public class Transform : Component
	{
		public Transform parent { get; set; }

		/// <summary>
		/// worldPositionStays is ignored in this stub, unlike Unity, which uses it to decide
		/// whether the child keeps its world position.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			parent = newParent;
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}

	/// <summary>
	/// A running routine; yielding one waits until it has ended.
	/// </summary>
	public sealed class Coroutine
	{
		private readonly IEnumerator routine;
		private Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			this.routine = routine;
		}

		internal MonoBehaviour Owner { get; private set; }

		internal bool Done { get; private set; }

		internal void Step()
		{
			if (waitFor != null && !waitFor.Done)
			{
				return;
			}
			Done = !routine.MoveNext();
			waitFor = Done ? null : routine.Current as Coroutine;
		}
	}
}

namespace UnityEngine.Analytics
{
}

namespace UnityEngine.Assertions
{
}
