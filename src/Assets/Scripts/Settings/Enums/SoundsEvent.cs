/// <summary>
/// Sound event codes: PlayOver is 0, the rest follow consecutively to 11.
/// </summary>
public enum SoundsEvent
{
	PlayOver = 0x0,
	PlayMusic,
	StopMusic,
	PlaySound,
	StopSound,
	PlayDialog,
	StopDialog,
	StopAllSounds,
	MuteMusic,
	MuteSound,
	SetMusicVolume,
	SetSoundVolume
}
