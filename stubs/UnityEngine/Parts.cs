// Stand-in for the Unity 4 engine (not rebuilt here): the parts that objects carry. Drawing, the
// physics simulation, sound output and particles are not rebuilt: the parts keep the state that
// the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Every mode changes velocity at once, with Force and Acceleration scaled by one fixed
			// step, whereas Unity applies added forces during its next physics step; a Force of
			// (10, 0, 0) on mass 2 adds 5 times the fixed step to x.
			if (mode == ForceMode.Impulse) velocity = velocity + force / mass;
			else if (mode == ForceMode.VelocityChange) velocity = velocity + force;
			else if (mode == ForceMode.Acceleration) velocity = velocity + force * Engine.FixedStep;
			else velocity = velocity + force * Engine.FixedStep / mass;
		}

		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		/// <summary>
		/// Turns the transform at once rather than during the next physics step as in Unity.
		/// </summary>
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collision
	{
		public readonly GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Font : Object { }
	public class ParticleSystem : Component { }

	public class Texture2D : Texture
	{
		public readonly int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets the flag: no sound plays, and isPlaying stays true until Stop or Pause, where
		/// Unity clears it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float range = 10f;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) { int v; integers.TryGetValue(name, out v); return v; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	/// <summary>A GUIText or GUITexture: its screen rectangle comes from its transform, the
	/// position as fractions of the screen and the size from localScale.</summary>
	public class GUIElement : Behaviour
	{
		internal virtual Vector2 offset { get { return Vector2.zero; } }

		public bool shown { get { return enabled && gameObject.inLevel && (renderer == null || renderer.enabled); } }

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position, s = transform.localScale;
			float cx = p.x * Screen.width + offset.x, cy = p.y * Screen.height + offset.y;
			float hw = s.x * Screen.width / 2f, hh = s.y * Screen.height / 2f;
			return screenPosition.x >= cx - hw && screenPosition.x <= cx + hw && screenPosition.y >= cy - hh && screenPosition.y <= cy + hh;
		}

		public Vector3 centre { get { return new Vector3(transform.position.x * Screen.width + offset.x, transform.position.y * Screen.height + offset.y, 0f); } }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Vector2 pixelOffset;
		internal override Vector2 offset { get { return pixelOffset; } }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	/// <summary>An orthographic camera: orthographicSize is half the height of the view in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get { return Engine.Live().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.forward); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Hits the first enabled collider whose box, centred on its position and sized by its
		// localScale, holds the ray's x and y.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject o in Engine.Live()) {
				Collider c = o.GetComponent<Collider>();
				if (c == null || !c.enabled) continue;
				Vector3 p = o.transform.position, s = o.transform.localScale;
				if (Mathf.Abs(ray.origin.x - p.x) <= s.x / 2f && Mathf.Abs(ray.origin.y - p.y) <= s.y / 2f) {
					hitInfo.collider = c;
					return true;
				}
			}
			return false;
		}
	}
}
