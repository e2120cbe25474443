// Stand-in for Unity's value types, log and mouse input: only the members the game calls.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
	}

	public struct Vector3
	{
		public float x, y, z;
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color black
		{
			get { return new Color { a = 1 }; }
		}
	}

	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		private static bool pressed;

		public static bool GetMouseButtonDown( int button )
		{
			return button == 0 && pressed;
		}

		// The host's press: true in GetMouseButtonDown until the end of the next frame.
		public static void PressMouse( float x, float y )
		{
			mousePosition = new Vector3 { x = x, y = y };
			pressed = true;
		}

		internal static void ReleaseMouse()
		{
			pressed = false;
		}
	}
}
