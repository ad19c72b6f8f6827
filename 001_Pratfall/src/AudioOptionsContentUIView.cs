/*
 * Binds the audio and voice settings in SettingsManager.Current.Audio to the sliders, carousels
 * and button on this options page. _Ready gives each control its current and default value and a
 * handler that writes a change back, applies it where needed and calls
 * SettingsManager.SaveSettings. OnViewDidAppear refreshes volume levels and pushes the stored
 * values back into the controls, and OnUIUpdate forwards each frame's delta to every control.
 * UpdateText fills titles and option lists from Localization, and the order of those lists fixes
 * the index meanings that _Ready and its handlers rely on.
 */
using Godot;

public partial class AudioOptionsContentUIView : OptionsContentUIViewBase
{

    /// <summary>
    /// _Ready and OnUIUpdate use each of these exported controls directly, so each one must be
    /// assigned in the scene.
    /// </summary>
    [ExportGroup("Mappings")]
    [Export]
    public SliderUIControl MasterVolumeCarousel;
    [Export]
    public SliderUIControl MusicVolumeCarousel;
    [Export]
    public SliderUIControl EnvironmentVolumeCarousel;
    [Export]
    public SliderUIControl VoiceVolumeCarousel;
    [Export]
    public SliderUIControl EffectsVolumeCarousel;
    [Export]
    public SliderUIControl UiVolumeCarousel;
    [Export]
    public CarouselUIControl VoiceModifierCarousel;
    [Export]
    public CarouselUIControl PushToTalkCarousel;
    [Export]
    public CarouselUIControl VoiceTypeCarousel;
    /// <summary>
    /// Only receives per-frame updates and the single entry set in UpdateText; _Ready attaches no
    /// handler to it.
    /// </summary>
    [Export]
    public CarouselUIControl NAudioDeviceCarousel;
    [Export]
    public CarouselUIControl VoiceDenoiserCarousel;
    [Export]
    public ButtonUIControl SteamVoiceButton;

    public override void _Ready()
    {
        base._Ready();

        // Master Volume
        MasterVolumeCarousel.SetValues(0, 100, 1, "F0", "%");
        // SetValues runs first so the slider has its 0 to 100 range with step 1 before the stored
        // value and default are set.
        MasterVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.MasterVolumeLinear, true);
        MasterVolumeCarousel.SetDefaultValue(SettingsManager.Current.Audio.Defaults.MasterVolumeLinear);
        // Every volume handler follows the same order: store the value, call Apply, then call
        // SaveSettings with 3f, while the push-to-talk and voice type handlers below pass 0f.
        MasterVolumeCarousel.OnValueChanged += (value) =>
        {
            // Assigned before Apply and SaveSettings so that both act on the new value.
            SettingsManager.Current.Audio.MasterVolumeLinear = value;
            SettingsManager.Current.Audio.Apply();
            SettingsManager.SaveSettings(3f);
        };

        // Music Volume
        MusicVolumeCarousel.SetValues(0, 100, 1, "F0", "%");
        MusicVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.MusicVolumeLinear, true);
        MusicVolumeCarousel.SetDefaultValue(SettingsManager.Current.Audio.Defaults.MusicVolumeLinear);
        MusicVolumeCarousel.OnValueChanged += (value) =>
        {
            SettingsManager.Current.Audio.MusicVolumeLinear = value;
            SettingsManager.Current.Audio.Apply();
            SettingsManager.SaveSettings(3f);
        };

        // Environment Volume
        EnvironmentVolumeCarousel.SetValues(0, 100, 1, "F0", "%");
        EnvironmentVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.EnvironmentVolumeLinear, true);
        EnvironmentVolumeCarousel.SetDefaultValue(SettingsManager.Current.Audio.Defaults.EnvironmentVolumeLinear);
        EnvironmentVolumeCarousel.OnValueChanged += (value) =>
        {
            SettingsManager.Current.Audio.EnvironmentVolumeLinear = value;
            SettingsManager.Current.Audio.Apply();
            SettingsManager.SaveSettings(3f);
        };

        // Voice Volume
        VoiceVolumeCarousel.SetValues(0, 100, 1, "F0", "%");
        VoiceVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.VoiceVolumeLinear, true);
        VoiceVolumeCarousel.SetDefaultValue(SettingsManager.Current.Audio.Defaults.VoiceVolumeLinear);
        VoiceVolumeCarousel.OnValueChanged += (value) =>
        {
            SettingsManager.Current.Audio.VoiceVolumeLinear = value;
            SettingsManager.Current.Audio.Apply();
            SettingsManager.SaveSettings(3f);
        };

        // Effects Volume
        EffectsVolumeCarousel.SetValues(0, 100, 1, "F0", "%");
        EffectsVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.EffectsVolumeLinear, true);
        EffectsVolumeCarousel.SetDefaultValue(SettingsManager.Current.Audio.Defaults.EffectsVolumeLinear);
        EffectsVolumeCarousel.OnValueChanged += (value) =>
        {
            SettingsManager.Current.Audio.EffectsVolumeLinear = value;
            SettingsManager.Current.Audio.Apply();
            SettingsManager.SaveSettings(3f);
        };

        // UI Volume
        UiVolumeCarousel.SetValues(0, 100, 1, "F0", "%");
        UiVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.UiVolumeLinear, true);
        UiVolumeCarousel.SetDefaultValue(SettingsManager.Current.Audio.Defaults.UiVolumeLinear);
        UiVolumeCarousel.OnValueChanged += (value) =>
        {
            SettingsManager.Current.Audio.UiVolumeLinear = value;
            SettingsManager.Current.Audio.Apply();
            SettingsManager.SaveSettings(3f);
        };

        // Voice Modifier
        VoiceModifierCarousel.SetCurrentValue(SettingsManager.Current.Audio.EnableVoiceModifier ? 1 : 0, true);
        VoiceModifierCarousel.SetDefaultValue(SettingsManager.Current.Audio.Defaults.EnableVoiceModifier ? 1 : 0);
        VoiceModifierCarousel.OnValueChanged += (index) =>
        {
            // Only index 1 turns the modifier on; any other index, including 0, turns it off.
            SettingsManager.Current.Audio.EnableVoiceModifier = index == 1;
            SettingsManager.Current.Audio.ApplyVoiceModifier();
            SettingsManager.SaveSettings(3f);
        };

        // Push to Talk
        PushToTalkCarousel.SetCurrentValue(SettingsManager.Current.Audio.EnablePushToTalk ? 1 : 0, true);
        PushToTalkCarousel.SetDefaultValue(SettingsManager.Current.Audio.Defaults.EnablePushToTalk ? 1 : 0);
        // Unlike the other handlers, this one calls no Apply method; it only stores the flag and
        // saves.
        PushToTalkCarousel.OnValueChanged += (index) =>
        {
            SettingsManager.Current.Audio.EnablePushToTalk = index == 1;
            SettingsManager.SaveSettings(0f);
        };

        // Voice Type
        VoiceTypeCarousel.SetCurrentValue(SettingsManager.Current.Audio.EnableNativeVoice ? 1 : 0, true);
        VoiceTypeCarousel.SetDefaultValue(SettingsManager.Current.Audio.Defaults.EnableNativeVoice ? 1 : 0);
        VoiceTypeCarousel.OnValueChanged += (index) =>
        {
            SettingsManager.Current.Audio.EnableNativeVoice = index == 1;
            // The voice settings are applied before saving, and control visibility is refreshed
            // last, after the new value is stored.
            SettingsManager.Current.Audio.ApplyVoiceSettings();
            SettingsManager.SaveSettings(0f);
            UpdateVoiceTypeControlsVisibility();
        };

        // Steam Voice Settings
        SteamVoiceButton.OnButtonPressed += OnSteamVoiceSettingsButtonPressed;
    }

    /// <summary>
    /// Runs each time the view is shown, so the controls pick up values that may have changed since
    /// _Ready. Push-to-talk and voice type are not pushed again here.
    /// </summary>
    public override void OnViewDidAppear()
    {
        base.OnViewDidAppear();

        UpdateVoiceTypeControlsVisibility();

        // Called before the sliders read their values, so they show the levels this call leaves in
        // the settings.
        SettingsManager.Current.Audio.UpdateVolumeLevels();

        MasterVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.MasterVolumeLinear, true);
        MusicVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.MusicVolumeLinear, true);
        EnvironmentVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.EnvironmentVolumeLinear, true);
        VoiceVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.VoiceVolumeLinear, true);
        EffectsVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.EffectsVolumeLinear, true);
        VoiceModifierCarousel.SetCurrentValue(SettingsManager.Current.Audio.EnableVoiceModifier ? 1 : 0, true);
        UiVolumeCarousel.SetCurrentValue(SettingsManager.Current.Audio.UiVolumeLinear, true);
    }

    /// <summary>
    /// Forwards delta to all twelve exported controls, including the NAudio device and denoiser
    /// carousels that have no handlers.
    /// </summary>
    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);

        MasterVolumeCarousel.OnUIUpdate(delta);
        MusicVolumeCarousel.OnUIUpdate(delta);
        EnvironmentVolumeCarousel.OnUIUpdate(delta);
        VoiceVolumeCarousel.OnUIUpdate(delta);
        EffectsVolumeCarousel.OnUIUpdate(delta);
        UiVolumeCarousel.OnUIUpdate(delta);
        VoiceModifierCarousel.OnUIUpdate(delta);
        PushToTalkCarousel.OnUIUpdate(delta);
        VoiceTypeCarousel.OnUIUpdate(delta);
        NAudioDeviceCarousel.OnUIUpdate(delta);
        VoiceDenoiserCarousel.OnUIUpdate(delta);
        SteamVoiceButton.OnUIUpdate(delta);
    }

    /// <summary>
    /// The option lists built here define the index meaning of each carousel: for Off/On lists,
    /// index 0 is Off and index 1 is On, which matches the `? 1 : 0` mapping in _Ready.
    /// </summary>
    protected override void UpdateText()
    {
        MasterVolumeCarousel.Title.Text = Localization.MasterVolumeText;
        MusicVolumeCarousel.Title.Text = Localization.MusicVolumeText;
        EnvironmentVolumeCarousel.Title.Text = Localization.EnvironmentVolumeText;
        VoiceVolumeCarousel.Title.Text = Localization.VoiceVolumeText;
        EffectsVolumeCarousel.Title.Text = Localization.EffectsVolumeText;
        UiVolumeCarousel.Title.Text = Localization.UiVolumeText;

        VoiceModifierCarousel.Title.Text = Localization.VoiceModifierText;
        VoiceModifierCarousel.SetValues([
            Localization.OffText,
            Localization.OnText
        ]);

        PushToTalkCarousel.Title.Text = Localization.PushToTalkText;
        PushToTalkCarousel.SetValues([
            Localization.OffText,
            Localization.OnText
        ]);

        VoiceTypeCarousel.Title.Text = Localization.VoiceTypeText;
        VoiceTypeCarousel.SetValues([
            Localization.VoiceTypeSteamVoiceText,
            Localization.VoiceTypeNAudioText
        ]);

        // This carousel gets a single None entry and no title text.
        NAudioDeviceCarousel.SetValues([
            Localization.NoneText
        ]);
        // The denoiser carousel gets an Off/On list, but _Ready attaches no handler and sets no
        // value for it.
        VoiceDenoiserCarousel.Title.Text = Localization.DenoiserText;
        VoiceDenoiserCarousel.SetValues([
            Localization.OffText,
            Localization.OnText
        ]);

        SteamVoiceButton.Title.Text = Localization.VoiceSettingsText;
        SteamVoiceButton.Button.Text = Localization.OpenSteamVoiceSettingsText;
    }

    #region Action

    /// <summary>
    /// Opens the Steam voice settings only when the helper instance reports IsValid; otherwise
    /// pressing the button does nothing.
    /// </summary>
    private void OnSteamVoiceSettingsButtonPressed()
    {
        if (SteamVoiceSettingsHelper.Instance.IsValid())
        {
            SteamVoiceSettingsHelper.Instance.OpenSteamVoiceSettings();
        }
    }

    /// <summary>
    /// Sets the same visibility on every call, whatever EnableNativeVoice holds: the voice type
    /// selector, NAudio device and denoiser carousels are hidden and the Steam voice button is
    /// shown. Called from OnViewDidAppear and after a voice type change.
    /// </summary>
    private void UpdateVoiceTypeControlsVisibility()
    {
        VoiceTypeCarousel.Visible = false;
        SteamVoiceButton.Visible = true;

        NAudioDeviceCarousel.Visible = false;
        VoiceDenoiserCarousel.Visible = false;
    }

    #endregion
}
