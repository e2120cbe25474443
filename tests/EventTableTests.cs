/*
 * Checks which bundle the event table reads. The stub reads a bundle file as plain CSV, so each
 * test writes rows into a fresh table folder and then loads. Tests run one at a time because the
 * paths, the option setting and the table are static and shared.
 */
using UnityEngine;
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class EventTableTests
{
	private readonly string dir = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() );

	public EventTableTests()
	{
		// A new folder for each test, since xUnit makes a new instance for each one.
		Application.persistentDataPath = dir;
		Application.streamingAssetsPath = Path.Combine( AppContext.BaseDirectory, "StreamingAssets" );
		// Sets language 1 again, whose bundle is event_en, because an earlier test may have left 0
		// set.
		GameMainData.GetOptionSetting().SetLanguageSetting( 1 );
	}

	private void Download( string fileName, string csv )
	{
		Directory.CreateDirectory( dir + "/table" );
		File.WriteAllText( dir + "/table/" + fileName, csv );
	}

	[Fact]
	public void LoadsTheLanguagesDownloadedBundle()
	{
		Download( "event_jp.unity3d", "10,a\n11,b\n" );
		GameMainData.GetOptionSetting().SetLanguageSetting( 0 );
		EventTable.Reset();
		EventTable.Load();
		Assert.True( EventTable.IsLoaded() );
		Assert.Equal( 2, EventTable.GetEventDataCount() );
		Assert.Equal( 10, EventTable.GetEventDataAt( 0 ).id );
		Assert.Equal( 11, EventTable.GetEventDataByID( 11 ).id );
		Assert.Null( EventTable.GetEventDataByID( 12 ) );
	}

	[Fact]
	public void FallsBackToTheLocalBundle()
	{
		// Nothing has been downloaded, so the bundle from StreamingAssets is copied in and read,
		// giving three rows.
		EventTable.Reload();
		Assert.True( EventTable.IsLoaded() );
		Assert.Equal( 3, EventTable.GetEventDataCount() );
		Assert.Equal( 3, EventTable.GetEventDataAt( 2 ).id );
	}

	[Fact]
	public void ReadsAgainOnlyOnReloadOrReset()
	{
		EventTable.Reload();
		Download( "event_en.unity3d", "7\n" );
		// The table is already loaded, so this keeps the three old rows.
		EventTable.Load();
		Assert.Equal( 3, EventTable.GetEventDataCount() );
		EventTable.Reload();
		Assert.Equal( 7, EventTable.GetEventDataAt( 0 ).id );
		Download( "event_en.unity3d", "8\n9\n" );
		EventTable.Reset();
		EventTable.Load();
		Assert.Equal( 2, EventTable.GetEventDataCount() );
	}

	[Fact]
	public void IsNotLoadedWithABadRow()
	{
		// Row x fails int.Parse, and the table is then not loaded.
		Download( "event_en.unity3d", "1\nx\n3\n" );
		EventTable.Reload();
		Assert.False( EventTable.IsLoaded() );
	}

	[Fact]
	public void StaysUnloadedWithoutABundle()
	{
		// An empty folder stands as StreamingAssets, so there is nothing to copy or read.
		Application.streamingAssetsPath = dir;
		EventTable.Reload();
		Assert.False( EventTable.IsLoaded() );
	}

	[Fact]
	public void SplitsACSVLineOutsideQuotes()
	{
		Assert.Equal( new string[] { "1", "a, \"b\"", "" }, StringUtility.GetCSVLineDatas( "1,\"a, \"\"b\"\"\"," ) );
	}
}
