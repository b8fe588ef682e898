// Stand-in for the Unity engine (not Unity): the components the scripts use. Nothing is drawn, moved
// by physics or heard.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Vector2 pixelOffset;
	}

	public class CharacterController : Component
	{
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	// Clips have no length here: one plays until another is played.
	public class Animation : Behaviour
	{
		string playing;

		public void Play(string clip) { playing = clip; }

		public void PlayQueued(string clip) { playing = playing ?? clip; }

		public bool IsPlaying(string clip) { return playing == clip; }
	}

	// Keeps only whether it plays and its volume.
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}
}
