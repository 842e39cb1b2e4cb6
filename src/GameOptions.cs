/*
 * Holds the saved options, here whether music is on. Loading applies the stored value, and each
 * change mutes or unmutes the music source, saves at once and notifies onMusicEnabledChanged.
 */
using UnityEngine;

public class GameOptions : SceneSingleton<GameOptions>, ISaveable<OptionsModel>
{
    [SerializeField]
    AudioSource MusicSource = default;

    public OptionsModel model { get; private set; }

    public bool isChangeResistant => true;

    public bool MusicEnabled
    {
        get{ return model.musicEnabled; }
        set{ SetMusicEnabled(value); }
    }

    public OnMusicEnabledChangedHandler onMusicEnabledChanged;

    public delegate void OnMusicEnabledChangedHandler(bool enabled);

    private void Awake()
    {
        AssertNotNull(MusicSource);
    }

    public void LoadAndInitialize()
    {
        model = SaveHelper.Load(this);
        // Going through the setter at load syncs the audio source with the saved value and informs
        // listeners at start-up.
        SetMusicEnabled(model.musicEnabled);
    }

    public string GetSaveFileName()
    {
        return "Options";
    }

    private void SetMusicEnabled(bool enabled)
    {
        model.musicEnabled = enabled;
        MusicSource.mute = !enabled;
        SaveHelper.Save(this);
        onMusicEnabledChanged.Invoke(MusicEnabled);
    }
}
