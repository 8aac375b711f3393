// Stand-in for Unity's built-in components and assets (UnityEngine): cameras, lights, sound,
// rigidbodies, collisions, canvas groups, textures and sprites. Nothing is drawn or heard.
using UnityEngine.Audio;

namespace UnityEngine
{
	public class Camera : Behaviour { }

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public float minDistance = 1, volume = 1, spatialBlend;
		public bool loop, isPlaying;
		public AudioClip clip;
		public AudioMixerGroup outputAudioMixerGroup;
		public void Play() { isPlaying = true; }
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;

		/// <summary>Pushes away from the explosion for one physics step (0.02 s), less with distance,
		/// lifted by the upwards modifier.</summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			var away = transform.position - position;
			float falloff = Mathf.Clamp(1 - away.magnitude / radius, 0, 1);
			away.y += upwardsModifier;
			velocity = velocity + away.normalized * (force * falloff / mass * 0.02f);
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		/// <summary>Width and height from the PNG header.</summary>
		internal Texture2D(byte[] png)
		{
			width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
			height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}
