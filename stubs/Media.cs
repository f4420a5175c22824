// Stand-in for the Unity engine's sprites, sound, animation and UI text (UnityEngine,
// UnityEngine.UI): they keep their state; nothing is drawn or heard.
namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class Animation : Behaviour
	{
		public string playing;
		public void Play(string animation) => playing = animation;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
