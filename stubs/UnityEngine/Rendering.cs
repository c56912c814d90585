// Stands in for the Unity engine: cameras, renderers, meshes, materials, textures, text and particles. Nothing is
// rendered: they hold what the scripts set.
namespace UnityEngine
{
	/// <summary>
	/// A perspective camera: the maths between the screen, the viewport and the world.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// The vertical field of view in degrees.
		/// </summary>
		public float fieldOfView = 60.0f;

		/// <summary>
		/// The first enabled camera, or null.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera l_Camera in FindObjectsOfType(typeof(Camera)))
				{
					if (l_Camera.enabled)
					{
						return l_Camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Width over height of the screen.
		/// </summary>
		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// The viewport point (0..1, z the distance before the camera) of a world point.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 a_Point)
		{
			Vector3 l_Local = Quaternion.Inverse(transform.rotation) * (a_Point - transform.position);
			float l_HalfHeight = Mathf.Abs(l_Local.z) * Mathf.Sin(0.5f * fieldOfView * Mathf.Deg2Rad) / Mathf.Cos(0.5f * fieldOfView * Mathf.Deg2Rad);
			return new Vector3(0.5f + 0.5f * l_Local.x / (l_HalfHeight * aspect), 0.5f + 0.5f * l_Local.y / l_HalfHeight, l_Local.z);
		}

		/// <summary>
		/// The world point of a viewport point (z the distance before the camera).
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 a_Point)
		{
			float l_HalfHeight = a_Point.z * Mathf.Sin(0.5f * fieldOfView * Mathf.Deg2Rad) / Mathf.Cos(0.5f * fieldOfView * Mathf.Deg2Rad);
			Vector3 l_Local = new Vector3((a_Point.x - 0.5f) * 2.0f * l_HalfHeight * aspect, (a_Point.y - 0.5f) * 2.0f * l_HalfHeight, a_Point.z);
			return transform.position + transform.rotation * l_Local;
		}

		/// <summary>
		/// The ray from the camera through a screen point (pixels, origin at the bottom left).
		/// </summary>
		public Ray ScreenPointToRay(Vector3 a_Position)
		{
			Vector3 l_Through = ViewportToWorldPoint(new Vector3(a_Position.x / Screen.width, a_Position.y / Screen.height, 1.0f));
			return new Ray(transform.position, l_Through - transform.position);
		}
	}

	/// <summary>
	/// A material: a colour and a texture.
	/// </summary>
	public class Material : Object
	{
		/// <summary>
		/// The colour.
		/// </summary>
		public Color color = Color.white;

		/// <summary>
		/// A plain material.
		/// </summary>
		public Material()
		{
		}

		/// <summary>
		/// A copy of a_Source.
		/// </summary>
		public Material(Material a_Source)
		{
			name = a_Source.name;
			color = a_Source.color;
		}
	}

	/// <summary>
	/// A texture of a size.
	/// </summary>
	public class Texture : Object
	{
		/// <summary>
		/// Width in pixels.
		/// </summary>
		public int width;

		/// <summary>
		/// Height in pixels.
		/// </summary>
		public int height;
	}

	/// <summary>
	/// A blank texture of a size.
	/// </summary>
	public class Texture2D : Texture
	{
		/// <summary>
		/// A blank texture of that size.
		/// </summary>
		public Texture2D(int a_Width, int a_Height)
		{
			width = a_Width;
			height = a_Height;
		}

		/// <summary>
		/// Sets a pixel (a blank texture keeps nothing).
		/// </summary>
		public void SetPixel(int a_X, int a_Y, Color a_Color)
		{
		}

		/// <summary>
		/// Uploads the pixels (nothing to upload here).
		/// </summary>
		public void Apply()
		{
		}
	}

	/// <summary>
	/// Shows a GameObject with its material.
	/// </summary>
	public class Renderer : Component
	{
		/// <summary>
		/// Whether it shows.
		/// </summary>
		public bool enabled = true;
		private Material[] m_Materials = new Material[1];
		private bool m_OwnsMaterial;

		/// <summary>
		/// The first material, as this renderer's own copy: reading it copies a shared material first.
		/// </summary>
		public Material material
		{
			get
			{
				if (!m_OwnsMaterial && m_Materials[0] != null)
				{
					m_Materials[0] = new Material(m_Materials[0]);
					m_OwnsMaterial = true;
				}
				return m_Materials[0];
			}
			set
			{
				m_Materials[0] = value;
				m_OwnsMaterial = false;
			}
		}

		/// <summary>
		/// The first material, shared.
		/// </summary>
		public Material sharedMaterial
		{
			get { return m_Materials[0]; }
			set { material = value; }
		}

	}

	/// <summary>
	/// Shows the mesh of the MeshFilter.
	/// </summary>
	public class MeshRenderer : Renderer
	{
	}

	/// <summary>
	/// Shows a skinned mesh.
	/// </summary>
	public class SkinnedMeshRenderer : Renderer
	{
		/// <summary>
		/// The mesh.
		/// </summary>
		public Mesh sharedMesh;
	}

	/// <summary>
	/// Holds the mesh a MeshRenderer shows.
	/// </summary>
	public class MeshFilter : Component
	{
		/// <summary>
		/// The mesh, shared.
		/// </summary>
		public Mesh sharedMesh;

		/// <summary>
		/// The mesh (made when there is none).
		/// </summary>
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null)
				{
					sharedMesh = new Mesh();
				}
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	/// <summary>
	/// Vertices, triangles, normals and uv.
	/// </summary>
	public sealed class Mesh : Object
	{
		/// <summary>
		/// The vertices.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];

		/// <summary>
		/// Three vertex indices per triangle.
		/// </summary>
		public int[] triangles = new int[0];

		/// <summary>
		/// One normal per vertex.
		/// </summary>
		public Vector3[] normals = new Vector3[0];

		/// <summary>
		/// One texture coordinate per vertex.
		/// </summary>
		public Vector2[] uv = new Vector2[0];

		/// <summary>
		/// Recomputes the bounds (nothing to keep here).
		/// </summary>
		public void RecalculateBounds()
		{
		}
	}

	/// <summary>
	/// A text shown in the world.
	/// </summary>
	public class TextMesh : Component
	{
		/// <summary>
		/// The text shown.
		/// </summary>
		public string text = "";
	}

	/// <summary>
	/// A text file's contents.
	/// </summary>
	public class TextAsset : Object
	{
		private string m_Text;

		/// <summary>
		/// A text asset holding a_Text.
		/// </summary>
		public TextAsset(string a_Text)
		{
			m_Text = a_Text;
		}

		/// <summary>
		/// Its text.
		/// </summary>
		public string text
		{
			get { return m_Text; }
		}
	}

	/// <summary>
	/// Emits particles: it keeps how many live.
	/// </summary>
	public class ParticleEmitter : Component
	{
		/// <summary>
		/// Whether it emits on its own.
		/// </summary>
		public bool emit = true;

		/// <summary>
		/// How long a particle lives.
		/// </summary>
		public float maxEnergy = 1.0f;
		private int m_ParticleCount;
		private float m_EmitTime;

		/// <summary>
		/// How many particles live: those last emitted, until maxEnergy seconds have passed.
		/// </summary>
		public int particleCount
		{
			get { return Time.time - m_EmitTime < maxEnergy ? m_ParticleCount : 0; }
		}

		/// <summary>
		/// Emits a_Count particles.
		/// </summary>
		public void Emit(int a_Count)
		{
			m_ParticleCount = particleCount + a_Count;
			m_EmitTime = Time.time;
		}
	}

	/// <summary>
	/// Animates particles' colours.
	/// </summary>
	public class ParticleAnimator : Component
	{
		/// <summary>
		/// The five colours a particle passes through.
		/// </summary>
		public Color[] colorAnimation = new Color[5];
	}

	/// <summary>
	/// An engine object made by script rather than added to a GameObject.
	/// </summary>
	public class ScriptableObject : Object
	{
		/// <summary>
		/// A new instance of T.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}
}
