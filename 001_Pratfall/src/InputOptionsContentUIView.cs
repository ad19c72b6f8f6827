/*
 * Builds the input options page by binding two sensitivity sliders and two axis-inversion
 * carousels to SettingsManager.Current.Input, then filling a remapping table with one row per
 * cached action. Each control change writes its setting, calls Apply and then saves the settings.
 * Per-frame updates are passed on to the four bound controls, and UpdateText sets the localized
 * titles and the Off/On carousel entries.
 */
using Godot;
using System.Diagnostics.CodeAnalysis;

[SuppressMessage("Roslynator", "RCS1110:Declare type inside namespace", Justification = "Required by Godot.")]
public partial class InputOptionsContentUIView : OptionsContentUIViewBase
{
	[Export] public SliderUIControl MouseSensitivitySlider;
	[Export] public SliderUIControl GamepadCameraSensitivitySlider;
	[Export] public CarouselUIControl InvertXAxisCarousel;
	[Export] public CarouselUIControl InvertYAxisCarousel;
	[Export] public PackedScene RemappingRowScene;
	[Export] public Control RemappingTable;


	public override void _Ready()
	{
		base._Ready();

		// Sliders show percentages. Stored multipliers are scaled by 100 for display and by 0.01
		// on change, so the 10–400 range covers 0.1x to 4x. For example, a stored 1.5 shows as
		// 150%.
		MouseSensitivitySlider.SetValues(10.0f, 400.0f, 1.0f, "F0", "%");
		MouseSensitivitySlider.SetCurrentValue(SettingsManager.Current.Input.MouseSensitivity * 100.0f, true);
		MouseSensitivitySlider.SetDefaultValue(SettingsManager.Current.Input.Defaults.MouseSensitivity * 100.0f);
		MouseSensitivitySlider.OnValueChanged += (value) =>
		{
			// The handler writes the value, then calls Apply, then saves, on every slider
			// movement.
			SettingsManager.Current.Input.MouseSensitivity = value * 0.01f;
			SettingsManager.Current.Input.Apply();
			SettingsManager.SaveSettings();
		};

		GamepadCameraSensitivitySlider.SetValues(10.0f, 400.0f, 1.0f, "F0", "%");
		GamepadCameraSensitivitySlider.SetCurrentValue(SettingsManager.Current.Input.GamepadCameraSensitivity * 100.0f, true);
		GamepadCameraSensitivitySlider.SetDefaultValue(SettingsManager.Current.Input.Defaults.GamepadCameraSensitivity * 100.0f);
		GamepadCameraSensitivitySlider.OnValueChanged += (value) =>
		{
			SettingsManager.Current.Input.GamepadCameraSensitivity = value * 0.01f;
			SettingsManager.Current.Input.Apply();
			SettingsManager.SaveSettings();
		};

		// Index 0 means Off and index 1 means On, matching the entry order set in UpdateText. The
		// handler turns any index other than 1 into false.
		InvertXAxisCarousel.SetCurrentValue(SettingsManager.Current.Input.InvertXAxis ? 1 : 0, true);
		InvertXAxisCarousel.SetDefaultValue(SettingsManager.Current.Input.Defaults.InvertXAxis ? 1 : 0);
		InvertXAxisCarousel.OnValueChanged += (index) =>
		{
			SettingsManager.Current.Input.InvertXAxis = index == 1;
			SettingsManager.Current.Input.Apply();
			SettingsManager.SaveSettings();
		};

		InvertYAxisCarousel.SetCurrentValue(SettingsManager.Current.Input.InvertYAxis ? 1 : 0, true);
		InvertYAxisCarousel.SetDefaultValue(SettingsManager.Current.Input.Defaults.InvertYAxis ? 1 : 0);
		InvertYAxisCarousel.OnValueChanged += (index) =>
		{
			SettingsManager.Current.Input.InvertYAxis = index == 1;
			SettingsManager.Current.Input.Apply();
			SettingsManager.SaveSettings();
		};


		// Each row is given its display name and action name before it is added to the table.
		foreach (InputSettingsAction action in InputActions.CachedActionNames)
		{
			InputRemappingControl inputRemappingControl = RemappingRowScene.Instantiate<InputRemappingControl>();
			inputRemappingControl.DisplayName = (string)action.DisplayName;
			inputRemappingControl.ActionName = action.ActionName;
			RemappingTable.AddChild(inputRemappingControl);
		}
	}

	public override void OnUIUpdate(double delta)
	{
		base.OnUIUpdate(delta);

		// Only these four controls are forwarded the update. The remapping rows are not.
		MouseSensitivitySlider.OnUIUpdate(delta);
		GamepadCameraSensitivitySlider.OnUIUpdate(delta);
		InvertXAxisCarousel.OnUIUpdate(delta);
		InvertYAxisCarousel.OnUIUpdate(delta);
	}

	public override void OnResetCategory()
	{
	}

	protected override void UpdateText()
	{
		MouseSensitivitySlider.Title.Text = Localization.MouseSensitivityText;
		GamepadCameraSensitivitySlider.Title.Text = Localization.GamepadCameraSensitivityText;

		InvertXAxisCarousel.Title.Text = Localization.InvertXAxisText;
		// Keep the order as Off, On, because the change handlers read index 1 as enabled.
		InvertXAxisCarousel.SetValues([Localization.OffText, Localization.OnText]);

		InvertYAxisCarousel.Title.Text = Localization.InvertYAxisText;
		InvertYAxisCarousel.SetValues([Localization.OffText, Localization.OnText]);
	}
}
