using System.Collections;

/// <summary>
/// Base of the game's tables: the rows read from a bundle and the state of their load.
/// </summary>
public class GameBaseTable
{
	protected ArrayList dataList = new ArrayList();
	protected string tableName;
	protected bool firstLoad = true;
	protected bool loaded = false;
	protected bool error = false;
	protected bool assetError = false;

	// バンドル名の設定
	protected void InitializeAssetBundle( string name )
	{
		tableName = name;
	}

	// ロード状態のリセット。次のロードでバンドルを読み直す。
	protected void ResetLoadState()
	{
		firstLoad  = true;
		loaded     = false;
		error      = false;
		assetError = false;
	}
}
