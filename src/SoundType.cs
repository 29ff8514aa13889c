/// <summary>
/// Which AudioManager setting a VolumeScaler follows.
/// </summary>
public enum SoundType { FX, Music }
