using UnityEngine;
using System.IO;

public delegate void TableAssetLoaderDelegate( AssetBundle bundle, bool success, bool assetErr );

/// <summary>
/// Loads a table bundle from the table save path, copying the bundled one there first.
/// </summary>
public class TableAssetLoader
{
	// 保存先に無ければ StreamingAssets からコピーしてから読む
	public static void LoadWithCopy( string bundleName, TableAssetLoaderDelegate callback )
	{
		string savePath  = AppAssetBundleUtility.GetTableSavePath();
		string fullPath  = savePath + "/" + bundleName;
		string localPath = Application.streamingAssetsPath + "/" + bundleName;
		if( !File.Exists( fullPath ) && File.Exists( localPath ) )
		{
			Directory.CreateDirectory( savePath );
			File.Copy( localPath, fullPath );
		}
		
		AssetBundle bundle = AssetBundle.CreateFromFile( fullPath );
		callback( bundle, bundle != null, bundle == null );
	}
}
