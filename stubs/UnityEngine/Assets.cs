// Stand-in for Unity's assets, paths and sound: a bundle file holds its main text asset as plain
// text, and a sound is only logged.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class AssetBundle : Object
	{
		public Object mainAsset;

		public static AssetBundle CreateFromFile( string path )
		{
			if( !File.Exists( path ) )
				return null;
			return new AssetBundle { name = path, mainAsset = new TextAsset { text = File.ReadAllText( path ) } };
		}
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine( Directory.GetCurrentDirectory(), "PersistentData" );
		public static string streamingAssetsPath = Path.Combine( AppContext.BaseDirectory, "StreamingAssets" );
	}

	public class AudioClip : Object
	{
	}

	public static class Resources
	{
		// The sounds are missing art: a blank clip of that name.
		public static Object Load( string path )
		{
			return new AudioClip { name = path };
		}
	}

	public class AudioSource : Component
	{
		public void PlayOneShot( AudioClip clip, float volume )
		{
			Debug.Log( "play " + clip.name + " at " + volume );
		}
	}
}
