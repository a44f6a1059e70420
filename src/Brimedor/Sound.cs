using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// Plays sounds once on its AudioSource.
	/// </summary>
	public class Sound : ServiceSingleton<Sound>
	{
		public void Play(string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				GetComponent<AudioSource>().PlayOneShot(Resources.Load<AudioClip>(name));
			}
		}
	}
}
