/// <summary>
/// Holds option settings in memory behind IOptionSettingValues, starting from fixed defaults set in
/// the constructor. Each Incr or Decr call moves a volume level by one, and SetBGMLevel and
/// SetSELevel store whatever value is passed; none of these clamp the level. Each Switch call flips
/// its flag. Nothing here reads or writes storage, so changes last only as long as the object.
/// </summary>
public class NullOptionSetting : IOptionSettingValues
{
	private int vol;
	private int se;
	private bool volf;
	private bool sef;
	private int bgmno;
	private bool autoUpdate;
	private int lang;

	public NullOptionSetting ()
	{
		vol = 4;
		se = 7;
		volf = false;
		sef = true;
		bgmno = 2;
		autoUpdate = false;
		lang = 1;
	}

	public int GetBGMVolumeLevel ()
	{
		return this.vol;
	}

	public void DecrBGMVolume ()
	{
		this.vol--;
	}

	public void IncrBGMVolume ()
	{
		this.vol++;
	}

	public int GetSEVolumeLevel ()
	{
		return this.se;
	}

	public void DecrSEVolume ()
	{
		this.se--;
	}

	public void IncrSEVolume ()
	{
		this.se++;
	}

	public bool GetBGMFlag ()
	{
		return this.volf;
	}
	
	public bool GetSEFlag ()
	{
		return this.sef;
	}

	public void SwitchBGM ()
	{
		this.volf = !this.volf;
	}

	public void SwitchSE ()
	{
		this.sef = !this.sef;
	}

	public void SetBGMLevel(int val)
	{
		vol = val;
	}

	public void SetSELevel(int val)
	{
		se = val;
	}

	public int GetBGMNo ()
	{
		return bgmno;
	}

	public void SetBGMNo (int val)
	{
		bgmno = val;
	}

	public bool GetAutoUpdateFlag ()
	{
		return this.autoUpdate;
	}
	
	public void SwitchAutoUpdate ()
	{
		this.autoUpdate = !autoUpdate;
	}

	public int GetLanguageSetting()
	{
		return this.lang;
	}

	public void SetLanguageSetting(int val)
	{
		this.lang = val;
	}

}
