/*
 * Holds a fixed set of shared audio clip references, each taken by index from the AudioManager
 * singleton's clip list. Every field is filled by a static initializer, so the lookups run once,
 * when the class is first initialized, and the stored references are reused after that. The
 * AudioManager instance must therefore be reachable, with its clips loaded, before any field here
 * is first read. Each field is bound to a position rather than a name, so the indices must stay in
 * step with the order of clips held by AudioManager.
 */
using Core.Audio;
using Core.Utils;

public class AudioClips
{
    /// <summary>
    /// With no static constructor, the runtime may run these initializers at any point before the
    /// first static field access. They run in text order, so index 0 is fetched first.
    /// </summary>
    public static AudioClipReference BUTTON_POSITIVE =
        MonoSingleton<AudioManager>.Instance.GetClipAtIndex(0);

    /// <summary>
    /// Inserting or reordering a clip in AudioManager's list shifts every index after it. Each
    /// later field would then point at a different sound.
    /// </summary>
    public static AudioClipReference DOUBLE_MONEY = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(1);

    public static AudioClipReference POP_SOUND = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(2);

    public static AudioClipReference HOOK_ONLY_SOUND = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(3);

    public static AudioClipReference FISH_COIN_SCORE = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(4);

    public static AudioClipReference PIGGY_BANK_PRESSED = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(5);

    public static AudioClipReference CHECKLIST_PRESSED = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(6);

    public static AudioClipReference KITTY_TO_CASH = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(7);

    public static AudioClipReference LEVEL_UP = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(8);

    public static AudioClipReference COLLECT_REWARD = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(9);

    public static AudioClipReference GRENADE = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(10);

    public static AudioClipReference NUKE = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(11);

    public static AudioClipReference TRAWLER = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(12);

    public static AudioClipReference PRESTIGE_DOWN = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(13);

    public static AudioClipReference PRESTIGE_UP = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(14);

    public static AudioClipReference CRANE_DOWN = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(15);

    public static AudioClipReference CRANE_UP = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(16);

    public static AudioClipReference NET_DOWN = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(17);

    public static AudioClipReference NET_UP = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(18);

    public static AudioClipReference PLUNGER_DOWN = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(19);

    public static AudioClipReference PLUNGER_UP = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(20);

    public static AudioClipReference XP_INCREASE_LOOP = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(21);

    public static AudioClipReference SEAGULL_AMBIENT = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(22);

    public static AudioClipReference HOT_AIR_BALLON_AMBIENT =
        MonoSingleton<AudioManager>.Instance.GetClipAtIndex(23);

    public static AudioClipReference CAN_PRESTIGE_POPUP =
        MonoSingleton<AudioManager>.Instance.GetClipAtIndex(24);

    public static AudioClipReference BUTTON_NEGATIVE = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(25);

    /// <summary>
    /// Music is fetched like any sound effect. It is not held in a separate list.
    /// </summary>
    public static AudioClipReference MUSIC = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(26);

    public static AudioClipReference BUTTON_BACK = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(27);

    public static AudioClipReference AUDIO_SFX_NOT_NOW =
        MonoSingleton<AudioManager>.Instance.GetClipAtIndex(28);

    public static AudioClipReference AUDIO_SFX_CONFIRM = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(29);

    public static AudioClipReference SFX_LEAVE_FEEDBACK = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(30);

    public static AudioClipReference AUDIO_SFX_PRESSED_STAR =
        MonoSingleton<AudioManager>.Instance.GetClipAtIndex(31);

    /// <summary>
    /// Index 32 is the last one used, so AudioManager's list must hold at least 33 clips.
    /// </summary>
    public static AudioClipReference GRENADE_SPLASH = MonoSingleton<AudioManager>.Instance.GetClipAtIndex(32);

    /// <summary>
    /// All members are static, so an instance carries no state of its own.
    /// </summary>
    public AudioClips()
    {
    }
}
