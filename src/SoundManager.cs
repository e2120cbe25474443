using UnityEngine;

/// <summary>
/// Plays the sound effects at the level of the option values, while their SE flag is on.
/// </summary>
public class SoundManager
{
	private static AudioSource seSource;

	// SE再生
	public static void PlaySE( int no )
	{
		IOptionSettingValues option = GameMainData.GetOptionSetting();
		if( !option.GetSEFlag() )
		{
			return;
		}
		
		if( seSource == null )
		{
			seSource = new GameObject( "SoundManager" ).AddComponent<AudioSource>();
		}
		seSource.PlayOneShot( Resources.Load( "Sound/se" + no ) as AudioClip, option.GetSEVolumeLevel() / 10.0f );
	}
}
