using UnityEngine;

/// <summary>
/// Where downloaded bundles are saved.
/// </summary>
public class AppAssetBundleUtility
{
	// テーブルの保存先
	public static string GetTableSavePath()
	{
		return Application.persistentDataPath + "/table";
	}
}
