/*
 * Loads the event table from an asset bundle into one shared instance and offers static lookups
 * over its rows. InitializePath picks the bundle name, and LoadAssetBundle requests it through
 * TableAssetLoader.LoadWithCopy. callbackLoadFinished then parses the bundle's text into
 * EventTableData rows, one per line, and sets loaded or error. Callers poll IsLoaded.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class EventTable : GameBaseTable
{

	// コンストラクタ
	public EventTable()
	{

	}

	/// <summary>
	/// Shared by every static member; the lookups read it directly, so they need InitializeTable,
	/// GetInstance or a load call first.
	/// </summary>
	protected static EventTable instance = null;

	// インスタンス初期化
	public static EventTable InitializeTable()
	{
		if( instance == null )
		{
			instance = new EventTable();
			instance.InitializePath();
		}
		
		return instance;
	}

	// インスタンス取得
	public static EventTable GetInstance()
	{
		
		if( instance == null )
		{
			instance = InitializeTable();
		}
		
		return instance;
	}

	// データ数の取得
	public static int GetEventDataCount()
	{
		if( instance == null )
		{
			// -1 tells callers the table was never created, as distinct from 0 for a table with no
			// rows.
			return -1;
		}
		
		return instance.dataList.Count;
	}

	// データの取得
	public static EventTableData GetEventDataAt( int index )
	{
		
		if( index >= 0 && index < instance.dataList.Count )
		{
			return (EventTableData)instance.dataList[index];
		}
		
		return null;
	}

	// IDからデータを取得
	public static EventTableData GetEventDataByID( int id )
	{
		foreach (EventTableData data in instance.dataList) {
			if( data.id == id )
				return data;
		}
		
		return null;
	}



	// 汎用処理
	public static void Reset()
	{
		if( instance != null )
		{
			instance.ResetLoadState();
		}
	}

	// ロードしているかどうか
	public static bool IsLoaded()
	{
		if( instance != null )
		{
			return instance.loaded;
		}
		return false;
	}

	// ロード命令
	public static void Load()
	{
		LoadAssetBundle();
	}

	// 再ロードしたい
	public static void Reload()
	{
		instance = GetInstance();
		// LoadAssetBundle returns early unless firstLoad is true, so setting it here forces a
		// second load.
		instance.firstLoad = true;
		LoadAssetBundle();
	}

	// ロード処理
	public static void LoadAssetBundle()
	{
		instance = GetInstance();
		instance.InitializePath();
		
		// After the first request, later Load calls do nothing.
		if( !instance.firstLoad )
		{
			return;
		}
		
		FrameworkUtility.Log( "start load bundle : " + instance.tableName );
		// ファイル上書きしてから使う場合は、これを今は使わないという形にしておく。
		instance.firstLoad = false;
		// loaded stays false until the callback has parsed every row.
		instance.loaded    = false;
		
		// コピーして使うことになっているので
		TableAssetLoader.LoadWithCopy( instance.tableName, instance.callbackLoadFinished );
	}

	// json load時コールバック
	void callbackLoadFinished( AssetBundle bundle, bool success,bool assetErr )
	{
		assetError = assetErr;
		
		if( success )
		{
			// データの削除。
			instance.dataList.Clear();
			
			TextAsset textAsset = bundle.mainAsset as TextAsset;

			MemoryStream stream = new MemoryStream( Encoding.GetEncoding("UTF-8").GetBytes(textAsset.text) );
			StreamReader reader = new StreamReader( stream );
			
			string line;
			try
			{
				while ( ( line = reader.ReadLine() ) != null )
				{
					// CSVから、string[]への変更処理
					string[] csvDatas = StringUtility.GetCSVLineDatas( line );
					EventTableData data = new EventTableData( csvDatas );
					instance.dataList.Add( data );
				}
			}
			catch
			{
				FrameworkUtility.Log("[Error] Event Table Load");
				error = true;
				return;
			}
			finally
			{
				reader.Close();
				stream.Close();
			}
			
			// Reached only when every row was read; a row that fails returns above with error set.
			loaded = true;
		}
		else
		{
			error = true;
			FrameworkUtility.Log("event load error");
		}
	}

	void InitializePath()
	{
		string pathToReadFrom = AppAssetBundleUtility.GetTableSavePath();
		string fileName;
		
		// 日本語と英語。
		switch(GameMainData.GetLanguageID())
		{
		// Language ID 0 selects the _jp bundle; any other ID selects the _en bundle.
		case 0 : fileName = "event_jp.unity3d";break;
		default: fileName = "event_en.unity3d";break;
		}
		
		string fullPath = pathToReadFrom + "/" + fileName;
		// If the language bundle is not in the save folder, the built-in local bundle is used
		// instead.
		if( File.Exists(fullPath) )
		{
			InitializeAssetBundle( fileName );
		}
		else
		{
			InitializeAssetBundle("event_local.unity3d");
		}
	}
}
