using UnityEngine;

/// <summary>
/// Framework helpers.
/// </summary>
public class FrameworkUtility
{
	// ログ出力
	public static void Log( string message )
	{
		Debug.Log( message );
	}
}
