/// <summary>
/// Integer channel ids for audio playback: the oneshot id is -1, and the other six run 0 through 5.
/// </summary>
public class AudioChannels
{
    public const int CHANNEL_ONESHOT = -1;

    public const int CHANNEL_MASTER = 0;

    public const int CHANNEL_MUSIC = 1;

    public const int CHANNEL_SFX = 2;

    public const int CHANNEL_SLOWDOWNSFX = 3;

    public const int CHANNEL_ENEMYROCKET = 4;

    public const int CHANNEL_COIN = 5;

}
