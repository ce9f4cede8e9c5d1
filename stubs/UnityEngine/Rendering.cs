// Stand-in for Unity's renderers, materials, sprites and cameras: nothing is drawn, the values are held.
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Material(string name = "Material") => this.name = name;
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
	}

	public class SpriteRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The enabled camera tagged "MainCamera".
		public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

		// The screen is taken at its centre, where the locked cursor stays: the ray goes along the camera's view.
		public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.forward);
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Animations
{
	[System.Flags]
	public enum Axis { None = 0, X = 1, Y = 2, Z = 4 }

	public class RotationConstraint : Behaviour
	{
		public Axis rotationAxis = Axis.X | Axis.Y | Axis.Z;
	}
}
