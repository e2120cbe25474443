/// <summary>
/// The game's shared data: the option values in force.
/// </summary>
public class GameMainData
{
	// 保存された設定が無い時は NullOptionSetting
	private static IOptionSettingValues optionSetting = new NullOptionSetting();

	// 設定値の取得
	public static IOptionSettingValues GetOptionSetting()
	{
		return optionSetting;
	}

	// 言語の取得
	public static int GetLanguageID()
	{
		return optionSetting.GetLanguageSetting();
	}
}
