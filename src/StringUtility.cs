/*
 * Splits one CSV line into fields in a single scan that tracks whether it is inside quotes.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// String helpers.
/// </summary>
public class StringUtility
{
	// CSVの1行をカンマで分ける。ダブルクォートの中のカンマはそのまま、"" は " 一つ。
	public static string[] GetCSVLineDatas( string line )
	{
		List<string> datas = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for( int i = 0; i < line.Length; i++ )
		{
			char c = line[i];
			// Inside quotes, "" becomes one quote and its second character is skipped.
			if( c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"' )
			{
				field.Append( c );
				i++;
			}
			else if( c == '"' )
			{
				quoted = !quoted;
			}
			else if( c == ',' && !quoted )
			{
				datas.Add( field.ToString() );
				field.Length = 0;
			}
			else
			{
				field.Append( c );
			}
		}
		// The last field is always added, so an empty line gives one empty field.
		datas.Add( field.ToString() );
		return datas.ToArray();
	}
}
