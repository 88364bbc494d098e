// Stand-in for the Unity engine: animation, audio, camera, particle and sprite components, holding state only.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
	}

	public class Animation : Behaviour
	{
		public void Stop() { }
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying;
		/// <summary>
		/// Play only sets isPlaying and makes no sound, and the flag stays true until Pause or
		/// Stop, whereas Unity clears it when a clip that doesn't loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Debug.Log("PlayOneShot " + (clip ? clip.name : "")); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { Debug.Log("PlayClipAtPoint " + (clip ? clip.name : "")); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
					{
						var camera = g.GetComponent<Camera>();
						if (camera != null && camera.enabled) return camera;
					}
				return null;
			}
		}
	}

	public class GUILayer : Behaviour { }

	public class ParticleEmitter : Component
	{
		public int emitted;
		public void Emit() { emitted++; }
	}
}
