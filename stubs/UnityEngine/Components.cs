// Stand-in for the Unity engine's built-in components and attributes: only the members this
// project calls. No physics solver, no rendering, no sound.
using System;

namespace UnityEngine
{
	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float angularDrag;

		// Unit inertia, no solver: the torque only turns the body's angular velocity.
		public void AddRelativeTorque(float x, float y, float z)
		{
			angularVelocity = angularVelocity + transform.rotation * new Vector3(x, y, z) * Time.deltaTime;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials = new Material[] { value }; } }
	}

	public class MeshRenderer : Renderer { }

	public class Animation : Behaviour
	{
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		public void Play(string name) { playing = name; }
		public void CrossFade(string name) { playing = name; }
		public void Stop() { playing = null; }
	}

	public class AudioSource : Behaviour
	{
		public float minDistance = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public float startLifetime;
	}

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
