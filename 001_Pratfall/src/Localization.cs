/*
 * Holds the game's player-facing texts as static read-only properties. Most of them pass a fixed
 * English source string to Godot's TranslationServer.Translate each time they are read. Nothing is
 * cached, so a read made after the locale changes returns the new language, while text a caller
 * has already stored keeps the old one. The English strings are the lookup keys, so when the
 * active locale has no entry for a key, Translate hands back the key and the English text appears.
 * GetLanguageName and AudioDeviceText do not go through the current-locale lookup.
 */
using Godot;

/// <summary>
/// The class is static and keeps no fields, so there is nothing to set up or dispose. Non-English
/// output depends only on which translations TranslationServer has loaded and on its current locale
/// at the moment a property is read.
/// </summary>
public static class Localization
{
	/// <summary>
	/// Each getter here runs a fresh lookup on every access. UI code that wants its labels to
	/// follow a language change must read the property again after the change. A copied string
	/// stays in the language that was active when it was read.
	/// </summary>
	public static string NetworkErrorTitleText => TranslationServer.Translate("Network Error");
	public static string NetworkLobbyCreateFailedText => TranslationServer.Translate("Failed to create lobby");
	public static string NetworkLobbyNotFound => TranslationServer.Translate("Failed to find lobby");
	public static string NetworkLobbyJoinFailedText => TranslationServer.Translate("Failed to join lobby");
	public static string NetworkConnectionFailed => TranslationServer.Translate("Connection failed");
	/// <summary>
	/// The lookup key is the exact English text, including its case and punctuation. Changing even
	/// one character, such as adding a full stop, leaves existing translation entries unmatched.
	/// The English text then shows in every locale until the translation files are updated to the
	/// new key.
	/// </summary>
	public static string NetworkConnectionFailedInvalidVersion => TranslationServer.Translate("Game version mismatch");
	/// <summary>
	/// This is a separate, longer key from the plain version-mismatch text above, so each one needs
	/// its own translation entry. Callers decide which of the two to show. Nothing here chooses
	/// between them.
	/// </summary>
	public static string NetworkConnectionFailedInvalidVersionSteam => TranslationServer.Translate("Game version mismatch. Please restart Steam and update the game.");
	public static string NetworkConnectionFailedJoinNotAllowed => TranslationServer.Translate("Game already in progress");
	/// <summary>
	/// The whole sentence pair is one key. A translation must be supplied for the complete text;
	/// translating each sentence separately would not match this lookup.
	/// </summary>
	public static string LocalUserLeftLobbyErrorMessageText => TranslationServer.Translate("Your connection to the lobby was lost. This can happen due to temporary network issues.");
	public static string NetworkForceRelaySettingsText => TranslationServer.Translate("Always Use Relay Server");
	/// <summary>
	/// The dialog button keys are written in capitals. Lookups match the exact string, so "CANCEL"
	/// here and "Cancel" in the mid-game join texts are two separate entries. "ACCEPT" and "Accept"
	/// are also separate entries, and each needs its own translation.
	/// </summary>
	public static string DialogOkText => TranslationServer.Translate("OK");
	public static string DialogCancelText => TranslationServer.Translate("CANCEL");
	public static string DialogYesText => TranslationServer.Translate("YES");
	public static string DialogNoText => TranslationServer.Translate("NO");
	public static string DialogAcceptText => TranslationServer.Translate("ACCEPT");
	public static string DialogConfirmText => TranslationServer.Translate("CONFIRM");
	public static string DialogDeclineText => TranslationServer.Translate("DECLINE");
	public static string DialogQuitTitleText => TranslationServer.Translate("Quit");
	public static string DialogQuitText => TranslationServer.Translate("Do you really want to quit the game?");
	/// <summary>
	/// The same key, "Data Collection", is used again by AnalyticsText. No context argument is
	/// passed to Translate, so both properties always return the same translated text. Giving them
	/// different wording needs different keys or a context.
	/// </summary>
	public static string AnalyticsTitleText => TranslationServer.Translate("Data Collection");
	/// <summary>
	/// The C# escapes \n become real line breaks, so the key contains newline characters. A
	/// translation entry only matches if its source text has the same breaks in the same places.
	/// </summary>
	public static string AnalyticsDialogText => TranslationServer.Translate("We collect anonymous gameplay data and crash reports.\n\nAnalytics help us improve gameplay.\nCrash reports help us fix technical issues.\n\nAll data is processed on our own servers.\nNo personal data is collected or shared.\n\nYou can change this setting at any time.");
	public static string DialogBackToParkTitleText => TranslationServer.Translate("Go to Park");
	public static string DialogBackToMainMenuTitleText => TranslationServer.Translate("Back To Main Menu");
	public static string DialogRescueDogPopupTitleText => TranslationServer.Translate("Finish Rescue");
	public static string DialogRescueDogPopupText => TranslationServer.Translate("Finish rescue and go back to the park?");
	public static string ShowAudioSettingsPopupTitleText => TranslationServer.Translate("Steam In-Game Voice");
	public static string ShowAudioSettingsPopupText => TranslationServer.Translate("Change settings here:");
	/// <summary>
	/// The escaped quotes become literal quote characters around a {0} slot. The text comes back
	/// with the slot unfilled, so the name has to be inserted after translation. A translation must
	/// keep {0} intact or the inserted value has nowhere to go.
	/// </summary>
	public static string KickPlayerTitleText => TranslationServer.Translate("Kick Player \"{0}\"?");
	public static string DialogBackToMainMenuText => TranslationServer.Translate("Return to the main menu?\nThe run will end and all players will be disconnected.");
	/// <summary>
	/// The text mixes rich-text colour tags with two numbered slots. A translation may reorder {0}
	/// and {1} to suit its grammar, but must keep both slots and the tag pairs balanced. Otherwise
	/// the formatted toast loses a value or shows broken markup.
	/// </summary>
	public static string ToastCrowdControlEffectText => TranslationServer.Translate("[color=red]{0}[/color] triggered [color=green]{1}[/color]");
	public static string ChaosTricksDisconnectToast => TranslationServer.Translate("Chaos Tricks connection lost or couldn't connect");
	/// <summary>
	/// The achievement name fills the {0} slot after translation, so the quotes shown around it
	/// come from the translated pattern itself.
	/// </summary>
	public static string ToastUnlockedStatsText => TranslationServer.Translate("Unlocked achievement \"{0}\"");
	/// <summary>
	/// The green colour tag wraps the slot, so whatever is formatted into {0} is shown in green in
	/// any language that keeps the tags.
	/// </summary>
	public static string ToastUnlockedCreatorCodesText => TranslationServer.Translate("Unlocked Creator Code [color=green]{0}[/color]");
	public static string FeedbackDialogTitleText => TranslationServer.Translate("Thanks for playing!");
	public static string FeedbackDialogText => TranslationServer.Translate("Your feedback helps us a lot! Please share it via the survey or Discord <3");
	public static string FeedbackDialogOkText => TranslationServer.Translate("OPEN SURVEY");
	public static string InputRemappingDialogTitleText => TranslationServer.Translate("Listening for input");
	/// <summary>
	/// The keyboard and gamepad prompts are separate keys. The caller picks one by input device;
	/// this class makes no such choice.
	/// </summary>
	public static string InputRemappingDialogKeyboardText => TranslationServer.Translate("Press any key. Press Escape to cancel.");
	public static string InputRemappingDialogGamepadText => TranslationServer.Translate("Press any button. Press Menu to cancel.");
	public static string InputRemappingDialogDuplicatesTitleText => TranslationServer.Translate("Duplicates found");
	/// <summary>
	/// The text ends with a colon and a trailing space, and both are part of the key. Callers
	/// appending a list of action names rely on that spacing being kept in translations too.
	/// </summary>
	public static string InputRemappingDialogDuplicatesText => TranslationServer.Translate("This input is also mapped in the following actions: ");
	/// <summary>
	/// This property returns StringName, which is the type Translate itself returns, so the value
	/// is passed through without conversion. The string-typed properties rely on StringName's
	/// implicit conversion to string instead. Callers expecting a string from this one may need to
	/// convert it themselves.
	/// </summary>
	public static StringName LoadingText => TranslationServer.Translate("Going to the park");
	public static string LevelLoadingText => TranslationServer.Translate("Generating new cave");
	public static string LevelLoadingSpeedrunText => TranslationServer.Translate("Loading weekly challenge cave");
	/// <summary>
	/// The greeting and farewell in one key means translators see it as a single unit. It is shown
	/// as one text by whoever reads it.
	/// </summary>
	public static string LoadMainMenuText => TranslationServer.Translate("Heading Out. The pup will miss you!");
	public static string HostGameText => TranslationServer.Translate("Creating search party");
	public static string JoinGameText => TranslationServer.Translate("Joining search party");
	public static string CompilingShadersText => TranslationServer.Translate("Compiling shaders");
	public static string PickupText => TranslationServer.Translate("Pick Up");
	public static string ThrowHoldText => TranslationServer.Translate("Throw (hold)");
	public static string UseHoldText => TranslationServer.Translate("Use (hold)");
	/// <summary>
	/// The single word "Yourself" is its own key, separate from any sentence it may later be placed
	/// into.
	/// </summary>
	public static string YourselfText => TranslationServer.Translate("Yourself");
	public static string EnemyEvilYarnball => TranslationServer.Translate("Bastet's Yarn of Binding");
	public static string EnemyGoblin => TranslationServer.Translate("Goblin");
	public static string NoseColorText => TranslationServer.Translate("Nose Color");
	public static string ShirtColorText => TranslationServer.Translate("Shirt Color");
	/// <summary>
	/// The quotes around {0} are part of the pattern. For example, formatting the translated
	/// English text with the value Sprinter gives: Unlocked by "Sprinter".
	/// </summary>
	public static string UnlockedByText => TranslationServer.Translate("Unlocked by \"{0}\"");
	/// <summary>
	/// After translation the caller fills {0}. Formatting the English result with 2 gives "Preset
	/// 2", and a translation may place the number elsewhere in its own pattern.
	/// </summary>
	public static string PresetText => TranslationServer.Translate("Preset {0}");
	public static string UnlockedByVendingMachineText => TranslationServer.Translate("Pulled from Gumball Machine");
	public static string DialogResetSettingsCategoryTitleText => TranslationServer.Translate("Reset All Settings");
	public static string DialogResetSettingsCategoryText => TranslationServer.Translate("All settings in this category will be restored to their default values.");
	public static string EnabledText => TranslationServer.Translate("Enabled");
	/// <summary>
	/// "Disabled" is also the key behind NameTagSizeNone. Both properties therefore always show
	/// identical text in every locale.
	/// </summary>
	public static string DisabledText => TranslationServer.Translate("Disabled");
	/// <summary>
	/// "Off" and "On" are shared with several custom-mode properties further down, including the
	/// hydrant, explosion and fall-damage "Off" options and CustomModeOn and CustomModeOff. One
	/// translation entry serves all of them.
	/// </summary>
	public static string OffText => TranslationServer.Translate("Off");
	public static string OnText => TranslationServer.Translate("On");
	public static string UnitsSystemText => TranslationServer.Translate("Depth Units");
	/// <summary>
	/// These are only the labels for the depth unit choice. No value is converted between feet and
	/// meters here.
	/// </summary>
	public static string ImperialText => TranslationServer.Translate("Feet");
	public static string MetricText => TranslationServer.Translate("Meters");
	/// <summary>
	/// NameTagSizeNone reads the same "Disabled" key as DisabledText, so the smallest name-tag
	/// option always matches the general disabled label.
	/// </summary>
	public static string NameTagSizeNone=>TranslationServer.Translate("Disabled");
	public static string NameTagSizeSmall=>TranslationServer.Translate("Small");
	public static string NameTagSizeMedium=>TranslationServer.Translate("Medium");
	public static string NameTagSizeBig=>TranslationServer.Translate("Big");
	public static string LanguageText => TranslationServer.Translate("Language");
	/// <summary>
	/// Each translation is expected to map the key "LanguageName" to its own language's name. Read
	/// in the current locale, this gives that locale's name. If the active locale has no entry,
	/// Translate falls back to the key and the literal word LanguageName is shown.
	/// </summary>
	public static string LanguageName => TranslationServer.Translate("LanguageName");
	/// <summary>
	/// The name a loaded locale's own translation gives "LanguageName", whatever the current locale.
	/// </summary>
	public static string GetLanguageName(string locale) => TranslationServer.GetTranslationObject(locale).GetMessage("LanguageName");
	/// <summary>
	/// The settings labels that follow are single-phrase keys, each read fresh on access. A
	/// settings screen built once keeps whatever language was active when it was built.
	/// </summary>
	public static string FovText => TranslationServer.Translate("Field of View");
	public static string ScreenshakeIntensityText => TranslationServer.Translate("Screenshake Intensity");
	public static string ShowPlayerNamesText => TranslationServer.Translate("Name Tag Size");
	public static string LobbyVisibilityModeText => TranslationServer.Translate("Lobby Mode");
	public static string InviteOnlyText => TranslationServer.Translate("Invite Only");
	public static string OpenFriendsText => TranslationServer.Translate("Open For Friends");
	public static string PublicText => TranslationServer.Translate("Public");
	/// <summary>
	/// This property reads the same "Data Collection" key as AnalyticsTitleText, so the settings
	/// label and the dialog title cannot differ.
	/// </summary>
	public static string AnalyticsText => TranslationServer.Translate("Data Collection");
	/// <summary>
	/// "Connect" and "Disconnect" are shared by the crowd-control and speedrun properties below.
	/// Both pairs always translate identically because no context separates them.
	/// </summary>
	public static string CrowdControlConnectText => TranslationServer.Translate("Connect");
	public static string CrowdControlConnectingText => TranslationServer.Translate("Connecting");
	public static string CrowdControlDisconnectText => TranslationServer.Translate("Disconnect");
	public static string SpeedrunConnectText => TranslationServer.Translate("Connect");
	public static string SpeedrunDisconnectText => TranslationServer.Translate("Disconnect");
	/// <summary>
	/// The text in parentheses is part of the key, so a translation entry must include it exactly
	/// to match.
	/// </summary>
	public static string SpeedrunText => TranslationServer.Translate("Speedrun Timer (LiveSplit)");
	public static string MasterVolumeText => TranslationServer.Translate("Master Volume");
	public static string MusicVolumeText => TranslationServer.Translate("Music Volume");
	public static string EnvironmentVolumeText => TranslationServer.Translate("Environment Volume");
	public static string VoiceVolumeText => TranslationServer.Translate("Voice Volume");
	public static string EffectsVolumeText => TranslationServer.Translate("Effects Volume");
	public static string UiVolumeText => TranslationServer.Translate("UI Volume");
	public static string VoiceModifierText => TranslationServer.Translate("Voice Change Effects");
	public static string PushToTalkText => TranslationServer.Translate("Push To Talk");
	public static string VoiceTypeText => TranslationServer.Translate("Voice Chat");
	/// <summary>
	/// The voice chat choices are labels only. Which system is actually used is decided by whoever
	/// reads these properties, not here.
	/// </summary>
	public static string VoiceTypeSteamVoiceText => TranslationServer.Translate("Steam Voice");
	/// <summary>
	/// For this voice type the shown label is the word "Experimental", not the name of the system
	/// the property is named after.
	/// </summary>
	public static string VoiceTypeNAudioText => TranslationServer.Translate("Experimental");

	public static string AudioDeviceText => "";
	public static string DenoiserText => TranslationServer.Translate("Noise Reduction");
	public static string VoiceActivityText => TranslationServer.Translate("Voice Activity Detection");
	public static string VoiceSettingsText => TranslationServer.Translate("Voice Settings");
	public static string OpenSteamVoiceSettingsText => TranslationServer.Translate("Open Steam Voice Settings");
	public static string WindowModeText => TranslationServer.Translate("Window Mode");
	public static string FullscreenText => TranslationServer.Translate("Fullscreen");
	public static string BorderlessText => TranslationServer.Translate("Borderless");
	public static string WindowText => TranslationServer.Translate("Window");
	public static string VSyncText => TranslationServer.Translate("VSync");
	public static string MaxFpsText => TranslationServer.Translate("Max FPS");
	public static string ResolutionScaleText => TranslationServer.Translate("Resolution Scale");
	public static string UiScaleText => TranslationServer.Translate("UI Scale");
	public static string BrightnessText => TranslationServer.Translate("Brightness");
	public static string AntialiasingText => TranslationServer.Translate("Antialiasing");
	/// <summary>
	/// "None" is a general key. Any option that offers no value, such as an antialiasing off state,
	/// shares this one translation.
	/// </summary>
	public static string NoneText => TranslationServer.Translate("None");
	public static string FoliageDensityText => TranslationServer.Translate("Foliage Density");
	/// <summary>
	/// The foliage "Low", "Medium" and "High" keys are the same strings used by CustomModeLow and
	/// CustomModeHigh and by the name-tag "Medium". All of them resolve through one entry each.
	/// </summary>
	public static string FoliageDensityLow => TranslationServer.Translate("Low");
	public static string FoliageDensityMedium => TranslationServer.Translate("Medium");
	public static string FoliageDensityHigh => TranslationServer.Translate("High");
	public static string FoliageDensityVeryHigh => TranslationServer.Translate("Very High");
	public static string ShadowQualityText => TranslationServer.Translate("Shadow Quality");
	public static string DynamicResolutionText => TranslationServer.Translate("Dynamic Resolution");
	public static string MouseSensitivityText => TranslationServer.Translate("Mouse Sensitivity");
	public static string GamepadCameraSensitivityText => TranslationServer.Translate("Gamepad Camera Sensitivity");
	public static string InvertXAxisText => TranslationServer.Translate("Invert X Axis");
	public static string InvertYAxisText => TranslationServer.Translate("Invert Y Axis");
	/// <summary>
	/// The emote names are short single-word keys. "Yes" and "No" here differ in case from the
	/// "YES" and "NO" dialog buttons, so they are looked up as separate entries.
	/// </summary>
	public static string EmoteDabText => TranslationServer.Translate("Dab");
	public static string EmoteCryText => TranslationServer.Translate("Cry");
	public static string EmoteDanceText => TranslationServer.Translate("Dance");
	public static string EmoteRudeText => TranslationServer.Translate("Rude");
	public static string EmotePartyText => TranslationServer.Translate("Party");
	public static string EmoteNoText => TranslationServer.Translate("No");
	public static string EmoteYesText => TranslationServer.Translate("Yes");
	public static string EmoteGreetText => TranslationServer.Translate("Greet");
	public static string EmoteSitText => TranslationServer.Translate("Sit");
	public static string ItemMegaphoneText => TranslationServer.Translate("Megaphone");
	public static string ItemSqueakersText => TranslationServer.Translate("Squeakers");
	public static string ItemDeepDishPizzaText => TranslationServer.Translate("Deep Dish Pizza");
	public static string ModeNameStandardText => TranslationServer.Translate("Standard");
	/// <summary>
	/// The mode name shown for challenge runs is "Weekly Challenge". It is a separate key from the
	/// loading text for the challenge cave.
	/// </summary>
	public static string ModeNameChallengeText => TranslationServer.Translate("Weekly Challenge");
	public static string SteamWorkshopText => TranslationServer.Translate("Steam Workshop");
	public static string StorePageAbout => TranslationServer.Translate("[p]Pratfall is a game where you fall, dig, explode and rescue your dog! Navigate deadly caves solo or with friends in this chaotic co-op adventure. Team up with friends and watch your step on this journey full of traps, hazards, and the most deadly force of all: gravity. Will you jump into the unknown to rescue your dog?[\\/p][p][img src=&quot;{STEAM_APP_IMAGE}\\/extras\\/pratfall_descr_01&quot;][\\/img][\\/p][p][b]RESCUE YOUR DOG[\\/b][\\/p][p]Wait, why is there even a construction site in this dog park? Your best friend fell down a hole and needs your help! Grab a helmet, a pickaxe, and some friends to head after your buddy.[\\/p][p][img src=&quot;{STEAM_APP_IMAGE}\\/extras\\/pratfall_descr_04&quot;][\\/img][\\/p][p][\\/p][p][b]DON'T FALL (TOO MUCH)[\\/b][\\/p][p]There’s a huge system of caves down there, and this rescue mission might be tougher than expected! Luckily,\u00A0[i]someone[\\/i] ordered a bunch of items that are scattered and buried all over the place. Find food to recover from injuries, use ziplines to cross crevasses, or create your own path with your pickaxe, drill, and magic beans. Don't forget to light the way with flares, it's dark down there![\\/p][p][img src=&quot;{STEAM_APP_IMAGE}\\/extras\\/pratfall_descr_02&quot;][\\/img][\\/p][p][\\/p][p][b]GO DOWN TOGETHER[\\/b][\\/p][p]Turns out, it's not only you who is missing their best bud! All the dogs are gone! Watch out for your friends, catch them if they fall. Too clumsy to catch? Revive them if they're down. Or don't. Feed them weird stuff, toss them a bomb, and see what happens.[\\/p][p][img src=&quot;{STEAM_APP_IMAGE}\\/extras\\/pratfall_descr_03&quot;][\\/img][\\/p][p][\\/p][p][b]FEATURES[\\/b][\\/p][list][*][p]Online co-op for up to 4 friends or offline singleplayer (4 players tested, but more is possible, try it out!)[\\/p][\\/*][*][p]Voice proximity chat[\\/p][\\/*][*][p]Dogs[\\/p][\\/*][*][p]Every run is different with 3 procedurally generated biomes[\\/p][\\/*][*][p]Destructible terrain, interactive items, and explosive chaos[\\/p][\\/*][*][p]Cosmetics[\\/p][\\/*][*][p]Full key remapping and gamepad support[\\/p][\\/*][*][p]Fall damage is included[\\/p][\\/*][*][p]Mistakenly spelled as &quot;Prattfall&quot;[\\/p][\\/*][\\/list]");
	/// <summary>
	/// Here \\r\\n yields the four literal characters backslash, r, backslash, n, not real line
	/// breaks. This differs from the \n escapes elsewhere in this class, which do produce newlines,
	/// and translations must copy the literal form.
	/// </summary>
	public static string StorePageShortDescription => TranslationServer.Translate("A co-op game where you fall, dig, and explode your way down a dangerous cave system to find your lost dog.\\r\\nCatch your friends and watch your step on this journey full of traps, hazards, and the most deadly force of all: gravity.\\r\\nWill you jump into the unknown to rescue your dog?");
	/// <summary>
	/// Like the main store text, this key keeps escaped slashes, entity text such as &amp;lt;3, and
	/// literal backslash-r-backslash-n sequences. The exact characters must be matched for a
	/// translation to apply.
	/// </summary>
	public static string SupporterPackStorePageAbout => TranslationServer.Translate("[p]The [b]Pratfall - Supporter Pack[\\/b] is for those who wish to [b]support us[\\/b] even more in developing our games and also show it off to their friends.\\r\\n[\\/p][p][img src=&quot;{STEAM_APP_IMAGE}\\/extras\\/timeline_1&quot;][\\/img][\\/p][p]It includes:[\\/p][p]- Fan #1 Hat (jiggly)[\\/p][p]- Fan #1 Shirt[\\/p][p]- Tracker Hat (Players Caught)[\\/p][p]- Tracker Hat (Deaths)[\\/p][p]- Tracker Hat (Dog Rescues)[\\/p][p]- This Is Fine Shirt\\r\\n[\\/p][p][\\/p][p]These are purely cosmetic additions.[\\/p][p][\\/p][p][b]Thank you very much! &lt;3[\\/b][\\/p]");
	public static string SupporterPackStorePageShortDescription => TranslationServer.Translate("The Pratfall - Supporter Pack is for those who wish to support us even more in developing our games and also show it off to their friends.");
	public static string GameModePreset => TranslationServer.Translate("Preset");
	/// <summary>
	/// "Custom" is also the key for CustomPresetCustom. The mode switch and the preset entry
	/// therefore always show the same translated word.
	/// </summary>
	public static string GameModeCustom => TranslationServer.Translate("Custom");
	/// <summary>
	/// "Default" is shared with CustomModeBiomeLengthDefault and CustomModeDefault. Every default
	/// option in every list resolves through this one entry.
	/// </summary>
	public static string CustomPresetDefault => TranslationServer.Translate("Default");
	public static string CustomPresetMoon => TranslationServer.Translate("Moon");
	public static string CustomPresetHardcore => TranslationServer.Translate("Hardcore");
	public static string CustomPresetPeaceful => TranslationServer.Translate("Peaceful");
	public static string CustomPresetEasy => TranslationServer.Translate("Easy");
	/// <summary>
	/// "Infinite" is shared with the infinite biome length and infinite hydrant retries options.
	/// They always read the same in each locale.
	/// </summary>
	public static string CustomPresetInfinite => TranslationServer.Translate("Infinite");
	public static string CustomPresetSurvival => TranslationServer.Translate("Survival");
	public static string CustomPresetWildWest => TranslationServer.Translate("Wild West");
	public static string CustomPresetVolcano => TranslationServer.Translate("Volcano");
	public static string CustomPresetBouncyCastle => TranslationServer.Translate("Bouncy Castle");
	public static string CustomPresetSummit => TranslationServer.Translate("Summit");
	public static string CustomPresetCustom => TranslationServer.Translate("Custom");
	public static string CustomModeGeneral => TranslationServer.Translate("General");
	public static string CustomModePlayer => TranslationServer.Translate("Player");
	public static string CustomModeItems => TranslationServer.Translate("Items");
	public static string CustomModeEnemies => TranslationServer.Translate("Enemies");
	public static string CustomModeCave => TranslationServer.Translate("Cave");
	public static string CustomModeCaveGeneration => TranslationServer.Translate("Cave Generation");
	public static string CustomModeCaveGenerationAllBiomes => TranslationServer.Translate("All Biomes");
	public static string CustomModeCaveGenerationDirtBiome => TranslationServer.Translate("Dirt Biome");
	public static string CustomModeCaveGenerationIceBiome => TranslationServer.Translate("Ice Biome");
	public static string CustomModeCaveGenerationLavaBiome => TranslationServer.Translate("Lava Biome");
	public static string CustomModeBiomeLength => TranslationServer.Translate("Biome Length");
	public static string CustomModeBiomeLengthVeryShort => TranslationServer.Translate("Very Short");
	public static string CustomModeBiomeLengthShort => TranslationServer.Translate("Short");
	public static string CustomModeBiomeLengthDefault => TranslationServer.Translate("Default");
	public static string CustomModeBiomeLengthLong => TranslationServer.Translate("Long");
	public static string CustomModeBiomeLengthVeryLong => TranslationServer.Translate("Very Long");
	public static string CustomModeBiomeLengthInfinite => TranslationServer.Translate("Infinite");
	public static string CustomModeFixedSeed => TranslationServer.Translate("Fixed Seed");
	public static string CustomModeSeed => TranslationServer.Translate("Seed");
	public static string CustomModeInverted => TranslationServer.Translate("Inverted");
	public static string CustomModeReverse => TranslationServer.Translate("Reverse");
	public static string CustomModeBottomUp => TranslationServer.Translate("Bottom-Up");
	public static string CustomModeHydrantRetries => TranslationServer.Translate("Hydrant Retries");
	/// <summary>
	/// The three custom-mode "Off" properties here and below all read the same "Off" key as
	/// OffText. They cannot be translated differently from one another.
	/// </summary>
	public static string CustomModeHydrantRetriesOff => TranslationServer.Translate("Off");
	public static string CustomModeHydrantRetriesInfinite => TranslationServer.Translate("Infinite");
	public static string CustomModeDisableDirectRevive => TranslationServer.Translate("Disable Direct Revive");
	public static string CustomModeDisableHydrantRevive => TranslationServer.Translate("Disable Hydrant Revive/Checkpoint");
	public static string CustomModeExplosionRadius => TranslationServer.Translate("Explosion Radius");
	public static string CustomModeExplosionDamage => TranslationServer.Translate("Explosion Damage");
	public static string CustomModeExplosionDamageOff => TranslationServer.Translate("Off");
	public static string CustomModeLowGravity => TranslationServer.Translate("Low Gravity");
	public static string CustomModeFallDamage => TranslationServer.Translate("Fall Damage");
	public static string CustomModeFallDamageOff => TranslationServer.Translate("Off");
	public static string CustomModeLow => TranslationServer.Translate("Low");
	public static string CustomModeDefault => TranslationServer.Translate("Default");
	public static string CustomModeHigh => TranslationServer.Translate("High");
	public static string CustomModeFallRagdoll => TranslationServer.Translate("Fall Ragdoll");
	public static string CustomModeHealthDrain => TranslationServer.Translate("Health Drain");
	public static string CustomModeDisableRagdollWhenHitByItems => TranslationServer.Translate("Disable Ragdoll When Hit by Items");
	public static string CustomModeDisableJump => TranslationServer.Translate("Disable Jump");
	public static string CustomModeDisableGlowsticks => TranslationServer.Translate("Disable Glowsticks");
	public static string CustomModeDisablePickaxe => TranslationServer.Translate("Disable Pickaxe");
	public static string CustomModeHighSpeedPickaxe => TranslationServer.Translate("High Speed Pickaxe");
	public static string CustomModePickaxeStrength => TranslationServer.Translate("Pickaxe Strength");
	public static string CustomModePackageAmount => TranslationServer.Translate("Package Amount");
	public static string CustomModeSnackBoxAmount => TranslationServer.Translate("Snack Box Amount");
	public static string CustomModeReviveIdolAmount => TranslationServer.Translate("Revive/Checkpoint Idol Amount");
	public static string CustomModeInfiniteAmmo => TranslationServer.Translate("Infinite Ammo");
	public static string CustomModeActiveItems => TranslationServer.Translate("Active Items");
	public static string CustomModeDisableAll => TranslationServer.Translate("Disable All");
	public static string CustomModeEnableAll => TranslationServer.Translate("Enable All");
	public static string CustomModeActiveFood => TranslationServer.Translate("Active Food");
	public static string CustomModeEnemyAmount => TranslationServer.Translate("Enemy Amount");
	public static string CustomModeWorm => TranslationServer.Translate("Worm");
	public static string CustomModeBonkBat => TranslationServer.Translate("Bonk Bat");
	public static string CustomModeBoomBat => TranslationServer.Translate("Boom Bat");
	public static string CustomModeBiteBat => TranslationServer.Translate("Bite Bat");
	public static string CustomModeSwapMaterials => TranslationServer.Translate("Swap Materials");
	public static string CustomModeMaterialDirt => TranslationServer.Translate("Dirt");
	public static string CustomModeMaterialConcrete => TranslationServer.Translate("Concrete");
	public static string CustomModeMaterialHardRock => TranslationServer.Translate("Hard Rock");
	public static string CustomModeMaterialIce => TranslationServer.Translate("Ice");
	public static string CustomModeMaterialSnow => TranslationServer.Translate("Snow");
	public static string CustomModeMaterialHardIce => TranslationServer.Translate("Hard Ice");
	public static string CustomModeMaterialLava => TranslationServer.Translate("Lava");
	public static string CustomModeMaterialObsidian => TranslationServer.Translate("Obsidian");
	public static string CustomModeMaterialCrust => TranslationServer.Translate("Crust");
	public static string CustomModeMaterialAshCrust => TranslationServer.Translate("Ash Crust");
	public static string CustomModeMaterialVine => TranslationServer.Translate("Vine");
	public static string CustomModeMaterialFoam => TranslationServer.Translate("Foam");
	public static string CustomModeMaterialCheese => TranslationServer.Translate("Cheese");
	public static string CustomModeMaterialPop => TranslationServer.Translate("Pop");
	public static string CustomModeMaterialCloud => TranslationServer.Translate("Cloud");
	public static string CustomModeCarpet => TranslationServer.Translate("Carpet");
	public static string CustomModeActiveHazards => TranslationServer.Translate("Active Hazards");
	public static string CustomModeBonkShroom => TranslationServer.Translate("Bonk Shroom");
	public static string CustomModeMineTrap => TranslationServer.Translate("Mine Trap");
	public static string CustomModeDrillTrap => TranslationServer.Translate("Drill Trap");
	public static string CustomModeLavaBubble => TranslationServer.Translate("Lava Bubble");
	public static string CustomModeActivePlants => TranslationServer.Translate("Active Plants");
	public static string CustomModePlantsCucumber => TranslationServer.Translate("Cucumber");
	public static string CustomModePlantsWildMint => TranslationServer.Translate("Wild Mint");
	public static string CustomModePlantsSplashberry => TranslationServer.Translate("Splash Berry");
	/// <summary>
	/// The option labels for amounts, chances and strengths are names only. The values they
	/// describe are held and applied elsewhere.
	/// </summary>
	public static string CustomModeClodChance => TranslationServer.Translate("Clod Chance");
	public static string CustomModeCustomize => TranslationServer.Translate("Customize");
	public static string CustomModeView => TranslationServer.Translate("View");
	public static string CustomModeOnlyHost => TranslationServer.Translate("Only the host can customize");
	public static string CustomModeOn => TranslationServer.Translate("On");
	public static string CustomModeOff => TranslationServer.Translate("Off");
	/// <summary>
	/// The \n escape becomes a real line break, so the two-line text is one key including the
	/// newline. A translation must keep it as a single entry.
	/// </summary>
	public static string CustomModeDescription => TranslationServer.Translate("Play how you like.\nAchievements are disabled.");
	public static string CustomModeShowTimer => TranslationServer.Translate("Show Timer");
	public static string CustomModeRemoveAllRagdolling => TranslationServer.Translate("Remove all ragdolling");
	public static string DisableCameraMovementOnRagdoll => TranslationServer.Translate("Disable camera movement on ragdoll");
	public static string CustomModePermanentFreezePopEffect => TranslationServer.Translate("Permanent Freeze Pop Effect");
	/// <summary>
	/// This property's text is "Swap Material Around Player". Callers choosing it by name get that
	/// label.
	/// </summary>
	public static string CustomModePermanentFreezePopEffect2 => TranslationServer.Translate("Swap Material Around Player");
	public static string CustomModeStartingHealth => TranslationServer.Translate("Starting Health");
	public static string CustomModeDisableLavaDamage => TranslationServer.Translate("Disable Damage From Lava");
	public static string CustomModeDisableEnemyDamage => TranslationServer.Translate("Disable Damage From Enemies");
	public static string CustomModeDisableAllDamage => TranslationServer.Translate("Disable All Damage");
	public static string CustomModePlayerLightIntensity => TranslationServer.Translate("Player Light Intensity");
	public static string CustomModeDoubleJump => TranslationServer.Translate("Double Jump");
	public static string CustomModePickaxeRange => TranslationServer.Translate("Pickaxe Range");
	public static string CustomModeGlowstickLightIntensity => TranslationServer.Translate("Glowstick Light Intensity");
	public static string CustomModeDisableFallRagdoll => TranslationServer.Translate("Disable Ragdoll On Fall");
	public static string CustomModeDisableHitRagdoll => TranslationServer.Translate("Disable Ragdoll On Item Hit");
	public static string CustomModeDisableExplosionRagdoll => TranslationServer.Translate("Disable Ragdoll On Explosion");
	public static string CustomModeDisableAllRagdoll => TranslationServer.Translate("Disable All Ragdoll");
	public static string CustomModeMusic => TranslationServer.Translate("Music");
	public static string MultiplayerRoomCode => TranslationServer.Translate("Room Code");
	/// <summary>
	/// The three NAT type names are display labels. Mapping a detected connection type to one of
	/// them happens in the caller.
	/// </summary>
	public static string MultiplayerNatTypeOpen => TranslationServer.Translate("Open");
	public static string MultiplayerNatTypeModerate => TranslationServer.Translate("Moderate");
	public static string MultiplayerNatTypeStrict => TranslationServer.Translate("Strict");
	public static string MultiplayerMaxPlayers => TranslationServer.Translate("Max Players");
	public static string MultiplayerShowRoomCode => TranslationServer.Translate("Show Room Code");
	public static string MultiplayerRoomCodeErrorMaxPlayers => TranslationServer.Translate("Lobby is full");
	public static string MultiplayerNotConnected => TranslationServer.Translate("Server unreachable");
	public static string DoneText => TranslationServer.Translate("Done");
	/// <summary>
	/// The alert's "Accept" and "Decline" use title-case keys. These differ from the capitalised
	/// dialog button keys "ACCEPT" and "DECLINE", so each pair needs its own translation.
	/// </summary>
	public static string MidGameJoinAlert => TranslationServer.Translate("A player wants to join the game.");
	public static string MidGameJoinAlertAccept => TranslationServer.Translate("Accept");
	public static string MidGameJoinAlertDecline => TranslationServer.Translate("Decline");
	public static string MidGameJoinPopupTitle =>  TranslationServer.Translate("Accept join");
	public static string MidGameJoinPopupDescription =>  TranslationServer.Translate("This will reload the cave at the last hydrant.");
	/// <summary>
	/// MidGameJoinPopupAccept reads the same "Accept" key as MidGameJoinAlertAccept. The alert and
	/// the confirmation popup therefore always show the same word.
	/// </summary>
	public static string MidGameJoinPopupAccept => TranslationServer.Translate("Accept");
	/// <summary>
	/// "Cancel" here is a different key from the "CANCEL" used by DialogCancelText, because the
	/// lookup matches case exactly.
	/// </summary>
	public static string MidGameJoinPopupCancel => TranslationServer.Translate("Cancel");
	public static string GoldSingleplayerBonusText => TranslationServer.Translate("Singleplayer Bonus");
	public static string BlockTitleText => TranslationServer.Translate("Block Player");
	public static string BlockPlayerText => TranslationServer.Translate("Do you really want to block this player?");
	public static string UnblockTitleText => TranslationServer.Translate("Unblock Player");
	public static string UnblockPlayerText => TranslationServer.Translate("Do you really want to unblock this player?");
	/// <summary>
	/// The placeholder prompt for the room-code field is its own key. A field showing it must read
	/// the property again to follow a locale change.
	/// </summary>
	public static string JoinUITextFieldText => TranslationServer.Translate("Enter Room Code");
}
