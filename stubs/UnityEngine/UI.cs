// Stand-in for Unity's UnityEngine.UI and UnityEngine.SceneManagement: no renderer, so a colour
// change is at once and a scene load (scenes are not written) is printed.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; }

		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			color = targetColor;
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; }
	}

	public class Outline : MonoBehaviour
	{
		public Color effectColor { get; set; }

		public Vector2 effectDistance { get; set; }
	}

	public class Button : MonoBehaviour
	{
		private readonly ButtonClickedEvent clicked = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return clicked; } }

		public class ButtonClickedEvent : UnityEvent
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive,
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Console.WriteLine("Scene loaded: " + sceneBuildIndex);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			Console.WriteLine("Scene loaded: " + sceneName + " (" + mode + ")");
		}
	}
}
