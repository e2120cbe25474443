/// <summary>
/// One row of the event table; its first column is the event id.
/// </summary>
public class EventTableData
{
	public int id;

	// コンストラクタ
	public EventTableData( string[] csvDatas )
	{
		id = int.Parse( csvDatas[0] );
	}
}
