// Stand-in for SpriteStudio's sprite player: only the members the game calls, and a frame count
// in place of drawing.
using UnityEngine;

public delegate void SsSpriteAnimationFinished( SsSprite sprite );

// An animation's length in frames and the names of its parts.
public class SsAnimation
{
	public int frameLength;
	public string[] partNames;
}

public class SsPartRes
{
	public Vector2[] UVs;
}

public class SsPart
{
	public string name;
	public SsPartRes _res = new SsPartRes();
	// The UVs that UpdateAlways last applied.
	public Vector2[] shownUVs;
}

public class SsSprite : MonoBehaviour
{
	public bool _uvChanged;
	public bool _colorChanged;
	public Color[] _colors = new Color[4];
	// The colours that UpdateAlways last applied.
	public Color[] shownColors = new Color[4];
	public float AnimFrame;
	// Plays before the sprite stops; 0 plays on without end.
	public int PlayCount;
	public SsSpriteAnimationFinished AnimationFinished;

	private SsAnimation ssAnimation;
	private SsPart[] parts = new SsPart[0];
	private bool playing;
	private int plays;

	public SsAnimation Animation
	{
		get { return ssAnimation; }
		set
		{
			ssAnimation = value;
			plays = 0;
			parts = new SsPart[value.partNames.Length];
			for( int i = 0; i < parts.Length; i++ )
				parts[i] = new SsPart { name = value.partNames[i] };
		}
	}

	public SsPart GetPart( string partName )
	{
		foreach( SsPart part in parts )
		{
			if( part.name == partName )
				return part;
		}
		return null;
	}

	public void Play()
	{
		playing = PlayCount == 0 || plays < PlayCount;
	}

	public void Pause()
	{
		playing = false;
	}

	public void UpdateAlways()
	{
		if( _uvChanged )
		{
			foreach( SsPart part in parts )
				part.shownUVs = (Vector2[])part._res.UVs?.Clone();
		}
		if( _colorChanged )
			shownColors = (Color[])_colors.Clone();
		_uvChanged = false;
		_colorChanged = false;
	}

	void Update()
	{
		if( !playing || ssAnimation == null || ++AnimFrame < ssAnimation.frameLength )
			return;
		AnimFrame = 0;
		plays++;
		if( PlayCount > 0 && plays >= PlayCount )
		{
			playing = false;
			if( AnimationFinished != null )
				AnimationFinished( this );
		}
	}
}
