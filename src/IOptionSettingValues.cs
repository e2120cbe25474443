/// <summary>
/// The option values: volumes, switches, BGM number and language.
/// </summary>
public interface IOptionSettingValues
{
	int GetBGMVolumeLevel();
	void DecrBGMVolume();
	void IncrBGMVolume();
	int GetSEVolumeLevel();
	void DecrSEVolume();
	void IncrSEVolume();
	bool GetBGMFlag();
	bool GetSEFlag();
	void SwitchBGM();
	void SwitchSE();
	void SetBGMLevel(int val);
	void SetSELevel(int val);
	int GetBGMNo();
	void SetBGMNo(int val);
	bool GetAutoUpdateFlag();
	void SwitchAutoUpdate();
	int GetLanguageSetting();
	void SetLanguageSetting(int val);
}
