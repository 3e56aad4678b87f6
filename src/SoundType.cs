/// <summary>
/// Indexes SoundsManager's clips.
/// </summary>
public enum SoundType
{
	FLICK,
	CHACHING,
	SWISH
}
