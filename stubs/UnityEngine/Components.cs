// Plain stand-in of the Unity engine's types for running the game's code on .NET: the engine's components and assets (camera, animation, audio, colliders, renderers, materials, textures, lights, particles), keeping the state the code sets.
using System.Collections.Generic;
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The first enabled camera of an active object tagged MainCamera, or null.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in World.Objects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera camera = go.GetComponent<Camera>();
					if ((object)camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		// Nothing is drawn: screen and world points are the same.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			// The ray starts at the screen point and runs along world +z, unlike Unity, which
			// casts it from the camera through that point.
			return new Ray(pos, Vector3.forward);
		}
	}

	public static class Physics
	{
		// No physics world: nothing is hit.
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return new RaycastHit[0];
		}
	}

	public class ScriptableObject : Object
	{
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;

		public bool IsName(string name)
		{
			return m_Name == name;
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
		{
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	// No controller runs: the parameters and the state asked for are kept.
	public class Animator : Behaviour
	{
		Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
		string m_State;

		public void SetInteger(string name, int value)
		{
			m_Parameters[name] = value;
		}

		public void SetBool(string name, bool value)
		{
			m_Parameters[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			m_Parameters[name] = value;
		}

		public void SetTrigger(string name)
		{
			m_Parameters[name] = true;
		}

		public void ResetTrigger(string name)
		{
			m_Parameters[name] = false;
		}

		public void Play(string stateName)
		{
			m_State = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Name = m_State };
		}

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			// Always null here, whereas Unity gives the first matching state machine behaviour of
			// the controller.
			return null;
		}
	}

	public class AnimationState
	{
		public float length
		{
			get { return 0f; }
		}

		public float speed { get; set; } = 1f;

		public WrapMode wrapMode { get; set; }

		public float time { get; set; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				// Any name gets a new blank state here, unlike Unity, whose indexer gives null for
				// a clip the component does not have.
				if (!m_States.TryGetValue(name, out state)) m_States[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play(string animation)
		{
			m_Playing = animation;
			// Always true here; Unity returns false when the animation cannot be played.
			return true;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			m_Playing = animation;
		}

		public void Stop()
		{
			m_Playing = null;
		}
	}

	public class AudioClip : Object
	{
		internal AudioClip()
		{
		}

		public float length
		{
			get { return 0f; }
		}
	}

	// Nothing is heard: the state the code sets is kept.
	public class AudioSource : Behaviour
	{
		bool m_Playing;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool mute { get; set; }

		public bool loop { get; set; }

		public float panStereo { get; set; }

		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public void Play()
		{
			m_Playing = clip != null;
		}

		public void Play(ulong delay)
		{
			m_Playing = clip != null;
		}

		public void Pause()
		{
			m_Playing = false;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		public Vector3 center { get; set; }

		public override Bounds bounds
		{
			// Only the center and the scale are applied, not the rotation, unlike Unity, whose
			// bounds enclose the rotated box.
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials { get; set; } = new Material[0];
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		internal Texture2D()
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
		}

		public void SetPixels(Color[] colors)
		{
		}

		public void Apply()
		{
		}
	}

	public class Material : Object
	{
		internal Material()
		{
		}

		public Color color { get; set; } = Color.white;

		public Shader shader { get; set; }

		public Texture mainTexture { get; set; }

		public void SetFloat(string name, float value)
		{
		}

		public void SetTexture(string name, Texture value)
		{
		}
	}

	public class Shader : Object
	{
		// Nothing is drawn: a blank shader of that name.
		public static Shader Find(string name)
		{
			// Never null here, unlike Unity, which gives null for a shader name it does not know.
			return new Shader { name = name };
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;

		public float intensity { get; set; } = 1f;
	}

	public class ParticleSystem : Component
	{
		public struct MainModule
		{
			public float duration
			{
				// Always 5 here, whatever the system was set to; Unity reports the configured
				// duration.
				get { return 5f; }
			}
		}

		public MainModule main
		{
			get { return new MainModule(); }
		}
	}
}
