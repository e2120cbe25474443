// Stand-in for Unity's player loop: the host's calls that run frames and send messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		// Start for new behaviours, OnMouseOver under the mouse, Update, then the clips advance.
		public static void RunFrame()
		{
			foreach( MonoBehaviour behaviour in All<MonoBehaviour>() )
			{
				if( started.Add( behaviour ) )
					Send( behaviour, "Start" );
			}
			foreach( GameObject obj in objects.ToArray() )
			{
				BoxCollider box = obj.GetComponent<BoxCollider>();
				if( box != null && box.Contains( Input.mousePosition ) )
				{
					foreach( Component component in obj.components.ToArray() )
					{
						if( component is MonoBehaviour behaviour )
							Send( behaviour, "OnMouseOver" );
					}
				}
			}
			foreach( MonoBehaviour behaviour in All<MonoBehaviour>() )
				Send( behaviour, "Update" );
			foreach( Animation animation in All<Animation>() )
				animation.Advance();
			Input.ReleaseMouse();
		}

		public static void SendApplicationPause( bool paused )
		{
			foreach( MonoBehaviour behaviour in All<MonoBehaviour>() )
				Send( behaviour, "OnApplicationPause", paused );
		}

		// Drops every object, as loading another scene does.
		public static void Clear()
		{
			objects.Clear();
			started.Clear();
		}

		private static List<T> All<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach( GameObject obj in objects.ToArray() )
			{
				foreach( Component component in obj.components )
				{
					if( component is T match )
						found.Add( match );
				}
			}
			return found;
		}

		// Finds the message as Unity does, private methods and base classes included.
		private static void Send( MonoBehaviour behaviour, string message, params object[] args )
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for( Type type = behaviour.GetType(); type != typeof( MonoBehaviour ); type = type.BaseType )
			{
				MethodInfo method = type.GetMethod( message, flags );
				if( method != null )
				{
					method.Invoke( behaviour, BindingFlags.DoNotWrapExceptions, null, args, null );
					return;
				}
			}
		}
	}
}
