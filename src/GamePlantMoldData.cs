/// <summary>
/// The state of one mold slot of the plant scene.
/// </summary>
public class GamePlantMoldData
{
	public enum State
	{
		WaitPop,
		StartPop,
		PlayingPop,
		WaitTouch,
	}

	public State state = State.WaitPop;
	// -1: no mold
	public int type = -1;
	public int index;
	public int currentHp;
	public int maxHp;
	public int positionIndex;

	// 表示位置の番号
	public int GetPositionIndex()
	{
		return positionIndex;
	}
}
