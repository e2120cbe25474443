/*
 * Runs one round of molds over a fixed set of slots. Start gives each slot's controller its own
 * data object. CheckNextMold then fills waiting slots in the order of moldTypes. Once all have
 * popped, been defeated and finished their touch effects, that same call clears every controller.
 */
using UnityEngine;

/// <summary>
/// The plant scene: hands each mold slot its data and pops the round's molds one after another.
/// </summary>
public class ScenePlant : MonoBehaviour
{
	public MoldController[] molds;
	public PositionGroupData positionGroup;
	// このラウンドのモグラ(出る順)
	public int[] moldTypes;
	// モグラの種類ごとのHP
	public int[] moldHp;

	public GamePlantMoldData[] moldDatas;
	public int defeatCount = 0;
	private int popCount = 0;

	void Start()
	{
		moldDatas = new GamePlantMoldData[molds.Length];
		for( int i = 0; i < molds.Length; i++ )
		{
			moldDatas[i] = new GamePlantMoldData();
			moldDatas[i].index = i;
			molds[i].SetPlantScene( this );
			molds[i].SetMoldPositionGroupData( positionGroup );
			molds[i].SetGamePlantMoldData( moldDatas[i] );
		}
		
		// One call per slot, since each call fills at most one slot.
		for( int i = 0; i < molds.Length; i++ )
		{
			CheckNextMold();
		}
	}

	// 空いた枠に次のモグラを出す。全部倒してエフェクトも終わったら片付ける。
	public void CheckNextMold()
	{
		if( popCount < moldTypes.Length )
		{
			foreach( GamePlantMoldData data in moldDatas )
			{
				if( data.state == GamePlantMoldData.State.WaitPop )
				{
					data.type = moldTypes[popCount];
					// Hp is looked up by type, so moldHp needs an entry for the largest type; type
					// 4 reads moldHp[4].
					data.maxHp = data.currentHp = moldHp[data.type];
					// Places cycle with the pop count; with three places, a fourth pop would reuse
					// place 0.
					data.positionIndex = popCount % positionGroup.positions.Length;
					data.state = GamePlantMoldData.State.StartPop;
					popCount++;
					return;
				}
			}
			return;
		}
		
		if( defeatCount < moldTypes.Length )
		{
			return;
		}
		foreach( MoldController mold in molds )
		{
			if( mold.IsPlayingTouchEffect() )
			{
				return;
			}
		}
		foreach( MoldController mold in molds )
		{
			mold.Clear();
		}
	}

	// 倒した数
	public void DefeatMold()
	{
		defeatCount++;
	}

	void OnApplicationPause( bool paused )
	{
		foreach( MoldController mold in molds )
		{
			if( paused )
			{
				mold.Pause();
			}
			else
			{
				mold.Restart();
			}
		}
	}
}
