// Stand-in for Unity's small engine components and assets (no Unity here): Camera, Light, Collider, BoxCollider,
// AudioClip, TextAsset and their enums. They only hold values; nothing is rendered, lit or collided.
namespace UnityEngine
{
	public enum RenderingPath { Forward = 1, DeferredLighting = 2 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public class Camera : Behaviour
	{
		public RenderingPath renderingPath { get; set; } = RenderingPath.Forward;
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1;
		public LightShadows shadows { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public sealed class AudioClip : Object { }

	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
	}
}
