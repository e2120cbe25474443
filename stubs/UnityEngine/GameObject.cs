// Stand-in for Unity's objects and components: only the members the game calls, not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public readonly Renderer renderer;

		// The host's scene holds every object made.
		public GameObject( string name )
		{
			this.name = name;
			transform = AddComponent<Transform>();
			// Every object gets a Renderer here; in Unity a new GameObject holds only a Transform
			// and has no renderer.
			renderer = AddComponent<Renderer>();
			PlayerLoop.objects.Add( this );
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach( Component component in components )
			{
				if( component is T found )
					return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public Animation animation
		{
			get { return gameObject.animation; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	// A box of the given size, centred on its transform's position.
	public class BoxCollider : Component
	{
		public Vector3 size;

		internal bool Contains( Vector3 point )
		{
			Vector3 centre = transform.localPosition;
			return System.Math.Abs( point.x - centre.x ) <= size.x / 2 && System.Math.Abs( point.y - centre.y ) <= size.y / 2;
		}
	}

	// Clips play for their length in frames of the host's loop, then stop.
	public class Animation : Component
	{
		public string defaultClip;
		private readonly Dictionary<string, int> clips = new Dictionary<string, int>();
		private readonly Dictionary<string, int> playing = new Dictionary<string, int>();

		public void AddClip( string clipName, int frames )
		{
			clips[clipName] = frames;
		}

		public void Play( string clipName )
		{
			playing.Clear();
			// A clip name that was never added throws here, whereas Unity's Play returns false.
			playing[clipName] = clips[clipName];
		}

		public void Play()
		{
			Play( defaultClip );
		}

		public void Stop( string clipName )
		{
			playing.Remove( clipName );
		}

		public void Stop()
		{
			playing.Clear();
		}

		public void Rewind( string clipName )
		{
			if( playing.ContainsKey( clipName ) )
				playing[clipName] = clips[clipName];
		}

		public bool IsPlaying( string clipName )
		{
			return playing.ContainsKey( clipName );
		}

		internal void Advance()
		{
			foreach( string clipName in new List<string>( playing.Keys ) )
			{
				if( --playing[clipName] <= 0 )
					playing.Remove( clipName );
			}
		}
	}
}
