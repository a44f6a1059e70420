using System.Collections;
using UnityEngine;

namespace Brimedor
{
	public class BehaviourExt : MonoBehaviour
	{
		public Transform Transform { get { return transform; } }

		public GameObject GameObject { get { return gameObject; } }
	}

	/// <summary>
	/// The one live component of its type; Awake makes it the instance.
	/// </summary>
	public abstract class Singleton<T> : BehaviourExt where T : Singleton<T>
	{
		private static T instance;

		public static T Instance { get { return instance; } }

		public static bool HasInstance()
		{
			return instance != null;
		}

		protected void Awake()
		{
			instance = (T)this;
			Initialize();
		}

		protected abstract void Initialize();
	}

	/// <summary>
	/// A singleton service, initialized at its Start.
	/// </summary>
	public abstract class ServiceSingleton<T> : Singleton<T> where T : ServiceSingleton<T>
	{
		protected override void Initialize()
		{
		}

		public virtual IEnumerator Start()
		{
			InitializeService();
			yield break;
		}

		protected virtual void InitializeService()
		{
		}
	}
}
