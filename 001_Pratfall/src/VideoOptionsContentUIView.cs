/*
 * Connects the video options screen's controls to the shared video settings. _Ready seeds each
 * carousel and slider with its current and default values. It then subscribes a handler that
 * writes the new value back, applies it where the settings expose an apply method, and saves.
 * OnUIUpdate forwards each frame's update to all eight carousels and sliders, and UpdateText fills
 * their titles and option labels. The appear and disappear hooks queue background fades on a task
 * queue that is emptied when the node leaves the tree.
 */
using Godot;

public partial class VideoOptionsContentUIView : OptionsContentUIViewBase
{
	[ExportGroup("Mappings")]
	[Export] public CarouselUIControl WindowModeCarousel;
	[Export] public CarouselUIControl VSyncCarousel;
	[Export] public SliderUIControl MaxFpsSlider;
	[Export] public SliderUIControl ResolutionScaleSlider;
	[Export] public CarouselUIControl UIScaleCarousel;
	[Export] public SliderUIControl BrightnessSlider;
	[Export] public CarouselUIControl AntialiasingCarousel;
	[Export] public CarouselUIControl FoliageDensityCarousel;
	/// <summary>
	/// May be left unassigned; UpdateResolutionLabel checks it before writing.
	/// </summary>
	[Export] public Label ResolutionLabel;

	[ExportGroup("Settings")]
	[Export] public bool HideBackground = false;
	[Export] public double BackgroundFadeDuration = 0.2;
	[Export] public double BackgroundAlpha = 0.4;

	/// <summary>
	/// Holds the background fade tasks so they can be dropped in _ExitTree.
	/// </summary>
	private readonly TaskQueue _tasks = new TaskQueue(TaskQueueUpdateMode.Job);

	public override void _Ready()
	{
		base._Ready();

		// The carousel index is the enum's integer value, so the label order set in UpdateText
		// must follow the WindowMode enum order.
		WindowModeCarousel.SetCurrentValue((int)SettingsManager.Current.Video.WindowMode);
		WindowModeCarousel.SetDefaultValue((int)SettingsManager.Current.Video.Defaults.WindowMode);
		WindowModeCarousel.OnValueChanged += (index) =>
		{
			SettingsManager.Current.Video.WindowMode = (WindowMode)index;
			SettingsManager.Current.Video.ApplyWindowMode();
			SettingsManager.SaveSettings();
		};

		// Index 0 means off and 1 means on, which matches the two labels set in UpdateText.
		VSyncCarousel.SetCurrentValue(SettingsManager.Current.Video.VSync ? 1 : 0);
		VSyncCarousel.SetDefaultValue(SettingsManager.Current.Video.Defaults.VSync ? 1 : 0);
		VSyncCarousel.OnValueChanged += (index) =>
		{
			SettingsManager.Current.Video.VSync = index == 1;
			SettingsManager.Current.Video.ApplyVSync();
			SettingsManager.SaveSettings();

			// A frame cap only matters without vsync, so the slider is greyed out while vsync is
			// on.
			MaxFpsSlider.SetEnabled(!SettingsManager.Current.Video.VSync);
		};

		MaxFpsSlider.ApplyChangedValueImmediately = false;
		MaxFpsSlider.SetEnabled(!SettingsManager.Current.Video.VSync);
		// Sets the range to 30 through 600 fps in steps of 1, shown with no decimals.
		MaxFpsSlider.SetValues(30, 600, 1, "F0");
		MaxFpsSlider.SetCurrentValue(SettingsManager.Current.Video.MaxFps);
		MaxFpsSlider.SetDefaultValue(SettingsManager.Current.Video.Defaults.MaxFps);
		MaxFpsSlider.OnValueChanged += (value) =>
		{
			SettingsManager.Current.Video.MaxFps = Mathf.RoundToInt(value);
			SettingsManager.Current.Video.ApplyVSync(); // reapplies the current vsync and max fps value
			SettingsManager.SaveSettings();
		};

		ResolutionScaleSlider.SetValues(30, 200, 1, "F0", "%");
		// The setting is stored as a fraction and the slider shows percent, so 0.75 appears as 75
		// and moving to 80 stores 0.8.
		ResolutionScaleSlider.SetCurrentValue(SettingsManager.Current.Video.ResolutionScaleFactor * 100.0f);
		ResolutionScaleSlider.SetDefaultValue(SettingsManager.Current.Video.Defaults.ResolutionScaleFactor * 100.0f);
		ResolutionScaleSlider.OnValueChanged += (value) =>
		{
			SettingsManager.Current.Video.ResolutionScaleFactor = value * 0.01f;
			SettingsManager.Current.Video.ApplyResolutionScaleFactor();
			SettingsManager.SaveSettings();

			// The render resolution depends on the scale factor, so the label is refreshed only
			// after the new factor has been applied.
			UpdateResolutionLabel();
		};

		UIScaleCarousel.SetValues(new Godot.Collections.Array<string>
		{
			"50%",
			"60%",
			"70%",
			"80%",
			"90%",
			"100%",
			"110%",
			"120%",
			"130%",
		});

		// Maps the scale onto the nine labels: 1.0 gives (1.0 - 0.5) / 0.1 = 5, which is "100%".
		// Values below 0.5 or above 1.3 clamp to index 0 or 8.
		UIScaleCarousel.SetCurrentValue(GetIndex(SettingsManager.Current.Video.UIScale, 0.1f, 0.5f, 1.30f));
		UIScaleCarousel.SetDefaultValue(GetIndex(SettingsManager.Current.Video.Defaults.UIScale, 0.1f, 0.5f, 1.3f));
		UIScaleCarousel.OnValueChanged += (index) =>
		{
			// This is the inverse of GetIndex, so index 5 gives 5 * 0.1 + 0.5 = 1.0. The index is
			// clamped to 0..8 to match the nine labels.
			SettingsManager.Current.Video.UIScale = GetValueFromIndex(index, 0.1f, 0, 8, 0.5f);
			SettingsManager.Current.Video.ApplyUIScale();
			SettingsManager.SaveSettings();
		};

		BrightnessSlider.SetValues(50, 150, 1, "F0", "%");
		BrightnessSlider.SetCurrentValue(SettingsManager.Current.Video.Brightness * 100.0f);
		BrightnessSlider.SetDefaultValue(SettingsManager.Current.Video.Defaults.Brightness * 100.0f);
		BrightnessSlider.OnValueChanged += (value) =>
		{
			SettingsManager.Current.Video.Brightness = value * 0.01f;
			SettingsManager.Current.Video.ApplyBrightness();
			SettingsManager.SaveSettings();
		};

		// The index is the Antialiasing enum value, so it must line up with the seven labels set
		// in UpdateText.
		AntialiasingCarousel.SetCurrentValue((int)SettingsManager.Current.Video.Antialiasing);
		AntialiasingCarousel.SetDefaultValue((int)SettingsManager.Current.Video.Defaults.Antialiasing);
		AntialiasingCarousel.OnValueChanged += (index) =>
		{
			SettingsManager.Current.Video.Antialiasing = (Antialiasing)index;
			SettingsManager.Current.Video.ApplyAntialiasing();
			SettingsManager.SaveSettings();
		};

		FoliageDensityCarousel.SetCurrentValue((int)SettingsManager.Current.Video.FoliageDensity);
		FoliageDensityCarousel.SetDefaultValue((int)SettingsManager.Current.Video.Defaults.FoliageDensity);
		FoliageDensityCarousel.OnValueChanged += (index) =>
		{
			SettingsManager.Current.Video.FoliageDensity = (FoliageDensity)index;
			// Unlike the other handlers, this one only stores and saves the value; nothing is
			// applied here.
			SettingsManager.SaveSettings();
		};
	}

	public override void OnViewDidAppear()
	{
		base.OnViewDidAppear();

		// The controller may not be valid, for example if this view is shown outside it, so the
		// fade is skipped in that case.
		if (HideBackground && OptionsViewController.IsValid())
		{
			_tasks.Add(CommonTasks.FadeOut(OptionsViewController.Background, BackgroundFadeDuration, BackgroundAlpha));
		}

		UpdateResolutionLabel();
	}

	public override void OnViewDidDisappear()
	{
		base.OnViewDidDisappear();

		if (HideBackground && OptionsViewController.IsValid())
		{
			_tasks.Add(CommonTasks.FadeIn(OptionsViewController.Background, BackgroundFadeDuration, BackgroundAlpha));
		}
	}

	public override void _ExitTree()
	{
		base._ExitTree();

		_tasks.Clear();
	}

	public override void OnUIUpdate(double delta)
	{
		base.OnUIUpdate(delta);

		WindowModeCarousel.OnUIUpdate(delta);
		VSyncCarousel.OnUIUpdate(delta);
		MaxFpsSlider.OnUIUpdate(delta);
		ResolutionScaleSlider.OnUIUpdate(delta);
		UIScaleCarousel.OnUIUpdate(delta);
		BrightnessSlider.OnUIUpdate(delta);
		AntialiasingCarousel.OnUIUpdate(delta);
		FoliageDensityCarousel.OnUIUpdate(delta);
	}

	protected override void UpdateText()
	{
		WindowModeCarousel.Title.Text = Localization.WindowModeText;
		WindowModeCarousel.SetValues(new Godot.Collections.Array<string>
		{
			Localization.FullscreenText,
			Localization.BorderlessText,
			Localization.WindowText
		});

		VSyncCarousel.Title.Text = Localization.VSyncText;
		VSyncCarousel.SetValues(new Godot.Collections.Array<string>
		{
			Localization.OffText,
			Localization.OnText
		});

		MaxFpsSlider.Title.Text = Localization.MaxFpsText;
		ResolutionScaleSlider.Title.Text = Localization.ResolutionScaleText;
		UIScaleCarousel.Title.Text = Localization.UiScaleText;
		BrightnessSlider.Title.Text = Localization.BrightnessText;

		AntialiasingCarousel.Title.Text = Localization.AntialiasingText;
		AntialiasingCarousel.SetValues(new Godot.Collections.Array<string> {
			Localization.NoneText,
			"FXAA",
			"TAA",
			"MSAA 2X",
			"MSAA 4X",
			"MSAA 8X",
			"SNAA"
		});

		FoliageDensityCarousel.Title.Text = Localization.FoliageDensityText;
		FoliageDensityCarousel.SetValues(new Godot.Collections.Array<string> {
			Localization.FoliageDensityLow,
			Localization.FoliageDensityMedium,
			Localization.FoliageDensityHigh
		});
	}

	private void UpdateResolutionLabel()
	{
		if (!ResolutionLabel.IsValid())
		{
			return;
		}

		// Formats the effective render size, for example "1920 x 1080".
		Vector2I resolution = SettingsManager.Current.Video.GetRenderResolution();
		ResolutionLabel.Text = $"{resolution.X} x {resolution.Y}";
	}

	/// <summary>
	/// Clamps the value, then counts steps from min. Rounding absorbs float error: 1.2 gives 0.7 /
	/// 0.1 ≈ 6.9999, which rounds to 7.
	/// </summary>
	private int GetIndex(float value, float steps = 0.1f, float min = 0.1f, float max = 2f)
	{
		value = Mathf.Clamp(value, min, max);

		return Mathf.RoundToInt((value - min) / steps);
	}

	/// <summary>
	/// Clamps the index, then scales it by the step and adds valueMin. The defaults cover 0.1 to
	/// 2.0 in twenty steps.
	/// </summary>
	private static float GetValueFromIndex(int index, float steps = 0.1f, int min = 0, int max = 19, float valueMin = 0.1f)
	{
		index = Mathf.Clamp(index, min, max);

		return (index * steps) + valueMin;
	}
}
