/*
 * Plays the plant scene frame by frame through the stub player loop and checks slot states, hp,
 * sprites and the logged sounds. Each test starts from a newly built scene whose Start has not run
 * yet, so moldDatas exist only after the first frame.
 */
using UnityEngine;
using System;
using System.IO;
using Xunit;

public class ScenePlantTests
{
	private readonly StringWriter log = new StringWriter();
	private readonly ScenePlant scene;

	public ScenePlantTests()
	{
		Application.persistentDataPath = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() );
		Application.streamingAssetsPath = Path.Combine( AppContext.BaseDirectory, "StreamingAssets" );
		// Sounds reach the log through Debug.Log, which the stub writes to the console.
		Console.SetOut( log );
		// Drops objects left by earlier tests; otherwise their behaviours would still run.
		PlayerLoop.Clear();
		scene = Program.BuildScene();
	}

	private void Frames( int count )
	{
		for( int i = 0; i < count; i++ )
			PlayerLoop.RunFrame();
	}

	private void Press( int slot )
	{
		Vector3 pos = scene.molds[slot].transform.localPosition;
		Input.PressMouse( pos.x, pos.y );
		PlayerLoop.RunFrame();
	}

	[Fact]
	public void ExamplePlaysARoundToItsEnd()
	{
		PlayerLoop.Clear();
		EventTable.Reset();
		// Slot 0's type 0 mold takes two presses and slot 1's type 2 mold takes three. The third
		// mold, type 4 at 150,200, takes two.
		Console.SetIn( new StringReader( "wait 3\n100 100\n100 100\nwait 8\n200 100\n200 100\n200 100\n150 200\n150 200\nwait 5\n" ) );
		Program.Main( new string[0] );
		string[] lines = log.ToString().TrimEnd().Split( '\n' );
		Assert.Contains( "events 3: 1 2 3\n", log.ToString() );
		Assert.Equal( "defeated 3", lines[lines.Length - 1] );
		// The third line from the end is slot 0 after the closing clear; it keeps maxHp 2 from its
		// last mold.
		Assert.StartsWith( "slot 0: WaitPop type -1 hp 0/2 alpha 0 at 150,200 hidden", lines[lines.Length - 3] );
		Assert.Equal( 3, log.ToString().Split( "se16" ).Length - 1 );
	}

	[Fact]
	public void TakesOneHpAPressOnlyAfterThePop()
	{
		Frames( 1 );
		// A press during the pop takes no hp.
		Press( 0 );
		Assert.Equal( GamePlantMoldData.State.PlayingPop, scene.moldDatas[0].state );
		Assert.True( scene.molds[0].animation.IsPlaying( "MoldPop" ) );
		// Lets the 3-frame MoldPop clip end.
		Frames( 2 );
		Press( 0 );
		Assert.Equal( 2, scene.moldDatas[0].maxHp );
		Assert.Equal( 1, scene.moldDatas[0].currentHp );
		Assert.Equal( 0.5f, scene.molds[0].spriteBody.shownColors[3].a );
		// Volume 0.7 is SE level 7 divided by 10.
		Assert.Contains( "play Sound/se15 at 0.7", log.ToString() );
		// The pointer stays on the mold, but without a press no hp is lost.
		Frames( 2 );
		Assert.Equal( 1, scene.moldDatas[0].currentHp );
	}

	[Fact]
	public void PopsTheNextMoldOnlyAfterTheEffect()
	{
		Frames( 4 );
		Press( 0 );
		Press( 0 );
		// The slot takes the third mold only once its 5-frame effect has ended.
		Frames( 3 );
		Assert.Equal( 1, scene.defeatCount );
		Assert.Equal( -1, scene.moldDatas[0].type );
		Assert.True( scene.molds[0].IsPlayingTouchEffect() );
		Frames( 1 );
		Assert.False( scene.molds[0].IsPlayingTouchEffect() );
		Assert.Equal( GamePlantMoldData.State.StartPop, scene.moldDatas[0].state );
		Assert.Equal( 4, scene.moldDatas[0].type );
		Assert.Equal( 2, scene.moldDatas[0].positionIndex );
		Assert.Contains( "se16", log.ToString() );
	}

	[Fact]
	public void RestoredMoldShowsItsCellAndAlphaAndTakesInput()
	{
		Frames( 1 );
		MoldController mold = scene.molds[0];
		GamePlantMoldData data = new GamePlantMoldData { state = GamePlantMoldData.State.PlayingPop, type = 0, index = 2, currentHp = 2, maxHp = 4, positionIndex = 1 };
		mold.SetGamePlantMoldData( data );
		Assert.Equal( GamePlantMoldData.State.WaitTouch, data.state );
		Assert.True( mold.inputEnabled && mold.spriteBody.renderer.enabled );
		Assert.True( mold.animation.IsPlaying( "MoldIdel" ) );
		Vector2[] uvs = mold.spriteBody.GetPart( "part 1" ).shownUVs;
		Assert.Equal( new float[] { 0.375f, 1, 0.5625f, 1, 0.5625f, 0.8125f, 0.375f, 0.8125f }, new float[] { uvs[0].x, uvs[0].y, uvs[1].x, uvs[1].y, uvs[2].x, uvs[2].y, uvs[3].x, uvs[3].y } );
		Assert.Equal( 0.5f, mold.spriteBody.shownColors[0].a );
		Assert.Equal( -2, mold.transform.localPosition.z );

		// Fresh data is WaitPop with type -1, which hides the mold and stops its input.
		mold.SetGamePlantMoldData( new GamePlantMoldData() );
		Assert.False( mold.inputEnabled || mold.spriteBody.renderer.enabled );
	}

	[Fact]
	public void PauseStopsTheSpritesAndTheAnimation()
	{
		Frames( 1 );
		Animation animation = scene.molds[0].animation;
		PlayerLoop.SendApplicationPause( true );
		Assert.False( animation.IsPlaying( "MoldPop" ) );
		PlayerLoop.SendApplicationPause( false );
		Assert.True( animation.IsPlaying( "MoldIdel" ) );
		Frames( 1 );
		Press( 0 );
		SsSprite effect = scene.molds[0].spriteEffect;
		PlayerLoop.SendApplicationPause( true );
		Frames( 2 );
		// Two paused frames leave the effect's frame where it was.
		Assert.Equal( 1, effect.AnimFrame );
		PlayerLoop.SendApplicationPause( false );
		Frames( 1 );
		Assert.Equal( 2, effect.AnimFrame );
	}

	[Fact]
	public void PlaysNoSoundWithTheSEFlagOff()
	{
		GameMainData.GetOptionSetting().SwitchSE();
		try
		{
			Frames( 4 );
			Press( 0 );
			Assert.Equal( 1, scene.moldDatas[0].currentHp );
			Assert.DoesNotContain( "se15", log.ToString() );
		}
		finally
		{
			// Switches the flag back, since the option setting is static and shared with later
			// tests.
			GameMainData.GetOptionSetting().SwitchSE();
		}
	}
}
