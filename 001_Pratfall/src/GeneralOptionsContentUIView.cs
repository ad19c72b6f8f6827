/*
 * Binds the general options page's controls to SettingsManager.Current.General. _Ready seeds each
 * control with the current and default values and hooks a change handler that writes the value
 * back, applies it where needed, and saves settings. Values are mapped between control and setting
 * in both directions: booleans become indices 0/1, enums become int indices, and screenshake is
 * scaled by 100. UpdateText builds the labels and option lists, and their order must match those
 * index mappings. The Crowd Control, Chaos Tricks and speedrun buttons toggle their managers, and
 * manager events subscribed only while the view is in the tree keep the button states current.
 */
using Godot;

public partial class GeneralOptionsContentUIView : OptionsContentUIViewBase
{
    [ExportGroup("Mappings")]
    // Presented item controls
    [Export]
    public CarouselUIControl LanguageCarousel;
    [Export]
    public CarouselUIControl UseMetricUnitsCarousel;
    [Export]
    public SliderUIControl CameraFovSlider;
    [Export]
    public SliderUIControl ScreenshakeSlider;
    [Export]
    public CarouselUIControl NameTagsCarousel;
    [Export]
    public CarouselUIControl LobbyVisibilityModeCarousel;
    [Export]
    public CarouselUIControl AnalyticsModeCarousel;
    [Export]
    public ButtonUIControl CrowdControlButtonConnect;
    [Export]
    public Button CrowdControlButton_Twitch;
    [Export]
    public Button CrowdControlButton_Youtube;
    [Export]
    public Button CrowdControlButton_Discord;
    [Export]
    public ButtonUIControl ChaosTricksButtonConnect;
    [Export]
    public ButtonUIControl SpeedrunButtonConnect;

    /// <summary>
    /// Refilled in UpdateText with one label per entry of AvailableLocales, in that order, so
    /// carousel index i labels the i-th available locale.
    /// </summary>
    private Godot.Collections.Array<string> _languages = new Godot.Collections.Array<string>();

    public override void _Ready()
    {
        base._Ready();

        LanguageCarousel.SetCurrentValue(LocalizationManager.Instance.GetIndexOfLocale(SettingsManager.Current.General.Locale), true);
        LanguageCarousel.SetDefaultValue(LocalizationManager.Instance.GetIndexOfLocale(SettingsManager.Current.General.Defaults.Locale));
        // The new index is turned back into a locale, applied, and only then saved.
        LanguageCarousel.OnValueChanged += value =>
        {
            SettingsManager.Current.General.Locale = LocalizationManager.Instance.GetLocaleForIndex(value);
            SettingsManager.Current.General.ApplyLanguage();
            SettingsManager.SaveSettings();
        };

        // 0 means imperial and 1 means metric, matching the two entries UpdateText supplies; any
        // index other than 1 reads back as false.
        UseMetricUnitsCarousel.SetCurrentValue(SettingsManager.Current.General.UseMetricUnits ? 1 : 0, true);
        UseMetricUnitsCarousel.SetDefaultValue(SettingsManager.Current.General.Defaults.UseMetricUnits ? 1 : 0);
        UseMetricUnitsCarousel.OnValueChanged += value =>
        {
            SettingsManager.Current.General.UseMetricUnits = value == 1;
            SettingsManager.SaveSettings();
        };

        // Range is 45 to 100 in steps of 1, shown with no decimals.
        CameraFovSlider.SetValues(45f, 100f, 1f, "F0");
        CameraFovSlider.SetCurrentValue(SettingsManager.Current.General.CameraFov, true);
        CameraFovSlider.SetDefaultValue(SettingsManager.Current.General.Defaults.CameraFov);
        CameraFovSlider.OnValueChanged += value =>
        {
            SettingsManager.Current.General.CameraFov = value;
            SettingsManager.SaveSettings();
        };

        ScreenshakeSlider.SetValues(0f, 100f, 1f, "F0", "%");
        // The setting is a 0–1 fraction while the slider shows a percentage, so a stored 0.75
        // shows as 75 and dragging to 40 stores 40 * 0.01 = 0.4.
        ScreenshakeSlider.SetCurrentValue(SettingsManager.Current.General.ScreenshakeIntensity * 100f, true);
        ScreenshakeSlider.SetDefaultValue(SettingsManager.Current.General.Defaults.ScreenshakeIntensity * 100f);
        ScreenshakeSlider.OnValueChanged += value =>
        {
            SettingsManager.Current.General.ScreenshakeIntensity = value * 0.01f;
            SettingsManager.SaveSettings();
        };

        // Casting the enum to an index relies on NameTagSize's values lining up with the None,
        // Small, Medium, Big order of the labels in UpdateText.
        NameTagsCarousel.SetCurrentValue((int)SettingsManager.Current.General.NameTagSize, true);
        NameTagsCarousel.SetDefaultValue((int)SettingsManager.Current.General.Defaults.NameTagSize);
        NameTagsCarousel.OnValueChanged += index =>
        {
            SettingsManager.Current.General.NameTagSize = (NameTagSize)index;
            SettingsManager.SaveSettings();
        };

        // The enum cast relies on the InviteOnly, OpenFriends, Public label order in UpdateText;
        // the new mode is applied before it is saved.
        LobbyVisibilityModeCarousel.SetCurrentValue((int)SettingsManager.Current.General.LobbyVisibility, true);
        LobbyVisibilityModeCarousel.SetDefaultValue((int)SettingsManager.Current.General.Defaults.LobbyVisibility);
        LobbyVisibilityModeCarousel.OnValueChanged += index =>
        {
            SettingsManager.Current.General.LobbyVisibility = (LobbyVisibilityMode)index;
            SettingsManager.Current.General.ApplyLobbyVisibility();
            SettingsManager.SaveSettings();
        };

        AnalyticsModeCarousel.SetCurrentValue(SettingsManager.Current.General.IsAnalyticsEnabled ? 1 : 0, true);
        AnalyticsModeCarousel.SetDefaultValue(SettingsManager.Current.General.Defaults.IsAnalyticsEnabled ? 1 : 0);
        // Turning analytics off takes effect at once. Turning it on changes nothing yet: it opens
        // a dialog, and only the dialog's answer sets the flag.
        AnalyticsModeCarousel.OnValueChanged += index =>
        {
            var isEnabling = index == 1;
            if (isEnabling)
            {
                GameController.Instance.ShowAnalyticsDialog((response) =>
                {
                    SettingsManager.Current.General.IsAnalyticsEnabled = response;
                    // Apply only applies; SaveSettings below writes the change once.
                    SettingsManager.Current.General.Apply();
                    SettingsManager.SaveSettings();
                    
                    // If the player declined, the carousel would still show Enabled, so this moves
                    // it to match the answer; the flag here is false, while the seeding calls pass
                    // true.
                    AnalyticsModeCarousel.SetCurrentValue(response ? 1 : 0, false);
                });
            }
            else
            {
                // isEnabling is false in this branch, so the flag is cleared, and only
                // ApplyDataCollection runs instead of the full Apply used after the dialog.
                SettingsManager.Current.General.IsAnalyticsEnabled = isEnabling;
                SettingsManager.Current.General.ApplyDataCollection();
                SettingsManager.SaveSettings();
            }
        };

        CrowdControlButtonConnect.OnButtonPressed += () =>
        {
            OnCrowdControlConnect();
        };

        // Each platform button passes its own platform key to LoginWithPlatform. These buttons are
        // made visible only by OnCrowdControlReadyToLogin or by UpdateText's
        // connected-but-not-logged-in branch.
        CrowdControlButton_Twitch.Pressed += () =>
        {
            CrowdControlManager.Instance.LoginWithPlatform("twitch");
        };
        CrowdControlButton_Youtube.Pressed += () =>
        {
            CrowdControlManager.Instance.LoginWithPlatform("youtube");
        };
        CrowdControlButton_Discord.Pressed += () =>
        {
            CrowdControlManager.Instance.LoginWithPlatform("discord");
        };

        ChaosTricksButtonConnect.OnButtonPressed += OnChaosTricksButtonPressed;

        SpeedrunButtonConnect.OnButtonPressed += OnSpeedrunButtonConnectPressed;

    }

    public override void _EnterTree()
    {
        base._EnterTree();

        // Handlers are attached on entering the tree and removed in _ExitTree with the same method
        // groups, so the singleton managers stop calling this view once it leaves and get one
        // subscription again if it re-enters.
        CrowdControlManager.Instance.OnReadyToLogin += OnCrowdControlReadyToLogin;
        CrowdControlManager.Instance.OnLoggedIn += OnCrowdControlLoggedIn;
        ChaosTricksManager.Instance.OnConnectionChanged += UpdateChaosTricksButtonText;
    }

    public override void _ExitTree()
    {
        base._ExitTree();

        CrowdControlManager.Instance.OnReadyToLogin -= OnCrowdControlReadyToLogin;
        CrowdControlManager.Instance.OnLoggedIn -= OnCrowdControlLoggedIn;
        ChaosTricksManager.Instance.OnConnectionChanged -= UpdateChaosTricksButtonText;
    }

    public override void OnViewDidAppear()
    {
        base.OnViewDidAppear();

        // Refreshes the locale list each time the view appears, since UpdateText builds the
        // language labels from AvailableLocales.
        LocalizationManager.Instance.UpdateAvailableLocales();
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);

        LanguageCarousel.OnUIUpdate(delta);
        UseMetricUnitsCarousel.OnUIUpdate(delta);
        NameTagsCarousel.OnUIUpdate(delta);
        LobbyVisibilityModeCarousel.OnUIUpdate(delta);
        CameraFovSlider.OnUIUpdate(delta);
        ScreenshakeSlider.OnUIUpdate(delta);

        // Unlike most other controls here, the analytics carousel is guarded by IsValid before
        // each use, here and in UpdateText.
        if (AnalyticsModeCarousel.IsValid())
        {
            AnalyticsModeCarousel.OnUIUpdate(delta);
        }

        CrowdControlButtonConnect.OnUIUpdate(delta);
        SpeedrunButtonConnect.OnUIUpdate(delta);
        ChaosTricksButtonConnect.OnUIUpdate(delta);
    }

    protected override void UpdateText()
    {
        LanguageCarousel.Title.Text = Localization.LanguageText;
        _languages.Clear();
        // "en" is labelled English directly, locales starting with "zuser" are named through
        // GetUserLanguageName, and all others through Localization.GetLanguageName.
        foreach (var locale in LocalizationManager.Instance.AvailableLocales)
        {
            if (locale == "en") {
                _languages.Add("English");
            } else if (locale.StartsWith("zuser")) {
                _languages.Add(LocalizationManager.Instance.GetUserLanguageName(locale));
            } else {
                _languages.Add(Localization.GetLanguageName(locale));
            }
        }
        LanguageCarousel.SetValues(_languages);

        UseMetricUnitsCarousel.Title.Text = Localization.UnitsSystemText;
        UseMetricUnitsCarousel.SetValues(new Godot.Collections.Array<string>(
            new string[]
            {
                Localization.ImperialText,
                Localization.MetricText
            }
        ));

        CameraFovSlider.Title.Text = Localization.FovText;

        ScreenshakeSlider.Title.Text = Localization.ScreenshakeIntensityText;

        NameTagsCarousel.Title.Text = Localization.ShowPlayerNamesText;
        NameTagsCarousel.SetValues(new Godot.Collections.Array<string>(
            new string[]
            {
                Localization.NameTagSizeNone,
                Localization.NameTagSizeSmall,
                Localization.NameTagSizeMedium,
                Localization.NameTagSizeBig
            }
        ));

        LobbyVisibilityModeCarousel.Title.Text = Localization.LobbyVisibilityModeText;
        LobbyVisibilityModeCarousel.SetValues(new Godot.Collections.Array<string>(
            new string[]
            {
                Localization.InviteOnlyText,
                Localization.OpenFriendsText,
                Localization.PublicText
            }
        ));

        if (AnalyticsModeCarousel.IsValid())
        {
            AnalyticsModeCarousel.Title.Text = Localization.AnalyticsText;
            AnalyticsModeCarousel.SetValues(new Godot.Collections.Array<string>(
                new string[]
                {
                    Localization.DisabledText,
                    Localization.EnabledText
                }
            ));
        }

        // Three states: not connected shows the Connect text; logged in shows the Disconnect text;
        // connected but not logged in swaps the main button for the platform buttons. The first
        // two branches leave visibility unchanged.
        CrowdControlButtonConnect.Title.Text = "Crowd Control";
        if (!CrowdControlManager.Instance.IsConnected())
        {
            CrowdControlButtonConnect.Button.Text = Localization.CrowdControlConnectText;
        }
        else if (CrowdControlManager.Instance.IsLoggedIn())
        {
            CrowdControlButtonConnect.Button.Text = Localization.CrowdControlDisconnectText;
        }
        else
        {
            CrowdControlButton_Twitch.Visible = true;
            CrowdControlButton_Youtube.Visible = true;
            CrowdControlButton_Discord.Visible = true;
            CrowdControlButtonConnect.Button.Visible = false;
        }
        // Re-enables the button in every state, which clears the disabled state set by
        // OnCrowdControlConnect while connecting.
        CrowdControlButtonConnect.Button.Disabled = false;

        ChaosTricksButtonConnect.Title.Text = "Chaos Tricks";
        UpdateChaosTricksButtonText();

        SpeedrunButtonConnect.Title.Text = Localization.SpeedrunText;
        // The label follows IsConnectedAndEnabled at the moment the text is built.
        SpeedrunButtonConnect.Button.Text = LiveSplitManager.Instance.IsConnectedAndEnabled ? Localization.SpeedrunDisconnectText : Localization.SpeedrunConnectText;
    }

    private void UpdateChaosTricksButtonText()
    {
        if (ChaosTricksButtonConnect.IsValid())
        {
            // Reuses the Crowd Control connect and disconnect strings. This also runs from
            // ChaosTricksManager's OnConnectionChanged event, so it corrects the Connecting text
            // once the state changes.
            ChaosTricksButtonConnect.Button.Text = ChaosTricksManager.Instance.IsConnected() ? Localization.CrowdControlDisconnectText : Localization.CrowdControlConnectText;
        }
    }

    /// <summary>
    /// Disconnecting updates the label immediately. Connecting shows the Connecting text and
    /// disables the button until OnCrowdControlLoggedIn or UpdateText enables it again.
    /// </summary>
    private void OnCrowdControlConnect()
    {
        if (CrowdControlManager.Instance.IsConnected())
        {
            CrowdControlManager.Instance.Disconnect();
            CrowdControlButtonConnect.Button.Text = Localization.CrowdControlConnectText;
        }
        else
        {
            CrowdControlManager.Instance.Connect();
            CrowdControlButtonConnect.Button.Text = Localization.CrowdControlConnectingText;
            CrowdControlButtonConnect.Button.Disabled = true;
        }
    }

    /// <summary>
    /// The manager is connected and waiting for a platform choice, so the main button is hidden and
    /// the three platform buttons are shown.
    /// </summary>
    private void OnCrowdControlReadyToLogin()
    {
        CrowdControlButton_Twitch.Visible = true;
        CrowdControlButton_Youtube.Visible = true;
        CrowdControlButton_Discord.Visible = true;
        CrowdControlButtonConnect.Button.Visible = false;
    }

    /// <summary>
    /// Reverses the ready-to-login layout and re-enables the main button as a disconnect button.
    /// </summary>
    private void OnCrowdControlLoggedIn()
    {
        CrowdControlButton_Twitch.Visible = false;
        CrowdControlButton_Youtube.Visible = false;
        CrowdControlButton_Discord.Visible = false;
        CrowdControlButtonConnect.Button.Visible = true;
        CrowdControlButtonConnect.Button.Text = Localization.CrowdControlDisconnectText;
        CrowdControlButtonConnect.Button.Disabled = false;
    }

    private void OnSpeedrunButtonConnectPressed()
    {
        if (LiveSplitManager.Instance.IsConnectedAndEnabled)
        {
            LiveSplitManager.Instance.Disconnect();
            SpeedrunButtonConnect.Button.Text = Localization.SpeedrunConnectText;
        }
        else
        {
            LiveSplitManager.Instance.Connect();
            // Re-reads the state right after Connect, so the label shows Disconnect only if the
            // connection is already up when Connect returns; otherwise it keeps the Connect text.
            SpeedrunButtonConnect.Button.Text = LiveSplitManager.Instance.IsConnectedAndEnabled ? Localization.SpeedrunDisconnectText : Localization.SpeedrunConnectText;
        }
    }

    private void OnChaosTricksButtonPressed()
    {
        if (ChaosTricksManager.Instance.IsConnected())
        {
            ChaosTricksManager.Instance.Disconnect();
            ChaosTricksButtonConnect.Button.Text = Localization.CrowdControlConnectText;
        }
        else
        {
            // The button stays enabled while connecting; the final label comes from
            // UpdateChaosTricksButtonText when OnConnectionChanged fires.
            ChaosTricksManager.Instance.Connect();
            ChaosTricksButtonConnect.Button.Text = Localization.CrowdControlConnectingText;
        }
    }
}
