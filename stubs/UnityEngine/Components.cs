// Stand-in for the Unity engine (not Unity itself): components that keep their values (nothing is rendered
// and no physics is simulated), and the sounds, which are printed.
using System;

namespace UnityEngine
{
	public enum PrimitiveType { Cube }

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
		public Color backgroundColor;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity, angularVelocity;
		public Quaternion rotation;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
		public int fontSize;
		public Color color;
	}

	public class AudioSource : Behaviour
	{
		public void Play() =>
			Console.WriteLine($"sound: {gameObject.name} {Array.IndexOf(gameObject.GetComponents<AudioSource>(), this)}");
	}
}
