/*
 * Drives the plant scene from standard input. It loads and prints the event table for the chosen
 * language and builds a two-slot scene. It then turns each input line into frames, a language
 * switch, a pause message or a mouse press. After every line it prints one status line per slot
 * and the defeat count, so a scripted input can play a round and be checked.
 */
using UnityEngine;
using System;

/// <summary>
/// Plays the Unity player's part: loads the event table, builds the plant scene and runs a frame
/// for each line of standard input.
/// </summary>
public class Program
{
	public static void Main( string[] args )
	{
		// The language comes from the first argument, else 1; an argument that is not a number
		// makes int.Parse throw.
		GameMainData.GetOptionSetting().SetLanguageSetting( args.Length > 0 ? int.Parse( args[0] ) : 1 );
		EventTable.Load();
		PrintTable();
		
		// The scene's first frame starts it.
		ScenePlant scene = BuildScene();
		// This frame runs ScenePlant.Start, which hands each of the two slots its first mold.
		PlayerLoop.RunFrame();
		string line;
		while( ( line = Console.ReadLine() ) != null )
		{
			string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			float x, y;
			if( words.Length == 2 && words[0] == "wait" )
			{
				for( int i = int.Parse( words[1] ); i > 0; i-- )
					PlayerLoop.RunFrame();
			}
			else if( words.Length == 2 && words[0] == "lang" )
			{
				GameMainData.GetOptionSetting().SetLanguageSetting( int.Parse( words[1] ) );
				// Reload, not Load, so that the table is read again for the new language; Load
				// keeps rows that are already loaded.
				EventTable.Reload();
				PrintTable();
			}
			else if( line == "pause" || line == "resume" )
			{
				// Only the exact words pause and resume match here, and no frame runs for this
				// line.
				PlayerLoop.SendApplicationPause( line == "pause" );
			}
			else if( words.Length == 2 && float.TryParse( words[0], out x ) && float.TryParse( words[1], out y ) )
			{
				// The press counts for this one frame only, because RunFrame releases it at its
				// end; the pointer stays at x, y.
				Input.PressMouse( x, y );
				PlayerLoop.RunFrame();
			}
			else
			{
				PlayerLoop.RunFrame();
			}
			
			for( int i = 0; i < scene.molds.Length; i++ )
			{
				GamePlantMoldData data = scene.moldDatas[i];
				Vector3 pos = scene.molds[i].transform.localPosition;
				Console.WriteLine( "slot " + i + ": " + data.state + " type " + data.type + " hp " + data.currentHp + "/" + data.maxHp
					+ " alpha " + scene.molds[i].alpha + " at " + pos.x + "," + pos.y + ( scene.molds[i].spriteBody.renderer.enabled ? " shown" : " hidden" ) );
			}
			Console.WriteLine( "defeated " + scene.defeatCount );
		}
	}

	static void PrintTable()
	{
		if( !EventTable.IsLoaded() )
		{
			Console.WriteLine( "events not loaded" );
			return;
		}
		Console.Write( "events " + EventTable.GetEventDataCount() + ":" );
		for( int i = 0; i < EventTable.GetEventDataCount(); i++ )
			Console.Write( " " + EventTable.GetEventDataAt( i ).id );
		Console.WriteLine();
	}

	// The plant scene's objects, as the scene file holds them.
	public static ScenePlant BuildScene()
	{
		SsAnimation normal = NewAnimation( 4 );
		SsAnimation big = NewAnimation( 4 );
		ScenePlant scene = new GameObject( "ScenePlant" ).AddComponent<ScenePlant>();
		scene.molds = new MoldController[2];
		for( int i = 0; i < scene.molds.Length; i++ )
		{
			GameObject obj = new GameObject( "Mold" + i );
			MoldController mold = obj.AddComponent<MoldController>();
			Animation animation = obj.AddComponent<Animation>();
			// MoldPop lasts 3 frames and MoldIdel lasts 10; MoldIdel is the clip that Play() with
			// no name starts.
			animation.AddClip( "MoldPop", 3 );
			animation.AddClip( "MoldIdel", 10 );
			animation.defaultClip = "MoldIdel";
			// A 40 by 40 box, so a mold at 100,100 is hit by presses from 80 to 120 on each axis.
			obj.AddComponent<BoxCollider>().size = new Vector3 { x = 40, y = 40 };
			mold.spriteBody = new GameObject( "Body" + i ).AddComponent<SsSprite>();
			mold.spriteBody.Animation = normal;
			mold.spriteEffect = new GameObject( "Effect" + i ).AddComponent<SsSprite>();
			mold.moldNormalAniamtion = normal;
			mold.moldBigAniamtion = big;
			mold.effectAnimations = new SsAnimation[5];
			for( int type = 0; type < mold.effectAnimations.Length; type++ )
				mold.effectAnimations[type] = NewAnimation( 5 );
			scene.molds[i] = mold;
		}
		scene.positionGroup = new PositionGroupData();
		// Three places for two slots: the nth pop uses place n % 3, so the third mold appears at
		// 150,200.
		scene.positionGroup.positions = new Vector2[] { new Vector2 { x = 100, y = 100 }, new Vector2 { x = 200, y = 100 }, new Vector2 { x = 150, y = 200 } };
		scene.moldTypes = new int[] { 0, 2, 4 };
		// Indexed by mold type, not by pop order: types 0, 2 and 4 get 2, 3 and 2 hp.
		scene.moldHp = new int[] { 2, 3, 3, 3, 2 };
		return scene;
	}

	static SsAnimation NewAnimation( int frames )
	{
		return new SsAnimation { frameLength = frames, partNames = new string[] { "part 1" } };
	}
}
