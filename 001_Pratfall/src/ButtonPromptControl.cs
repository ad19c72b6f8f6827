/*
 * A Godot control that shows an on-screen prompt for one input action: an icon or key text for the
 * device family used last, plus an optional description. On entering the tree it subscribes to
 * input-source, settings-saved and locale-changed events, and it unsubscribes on exit. Every
 * handler leads to UpdateContent, which redraws only when the device family changes unless the
 * call is forced. Drawing looks up the button mapping for the current source, and on keyboard or
 * mouse falls back to the key's name when no mapping entry matches.
 */
using Godot;
using System;

[GlobalClass]
public partial class ButtonPromptControl : MarginContainer
{
	[Export]
	public string Description = "";
	[Export] public string ActionName;
	[Export] public LocalizedString LocalizedDescription;
	public Action<ButtonPromptControl> OnButtonPressed;
	[Export] public bool ShowOnKeyboard = true;
	[Export] public bool ShowOnGamepad = true;
	[Export] public bool ShowBackgroundForIcon;
	[Export] public bool IsClickable;

	[Export]
	public StringName DontShowIfActionIsMapped = ""; //don't show if another action is mapped to the same input source we'd show this one with. For example, we don't want to show "SPACE" when pressing ENTER

	[ExportGroup("Mappings")]
	[Export] public Control PromptControl;
	[Export] public TextureRect Icon;
	[Export] public PanelContainer Background;
	[Export] public Control IconBackground;
	[Export] public Label Text;
	[Export] public Control TextHolder;
	[Export] public Label ActionText;
	[Export] public Button Button;
	[Export] public Control[] Spacers;
	
	
	/// <summary>
	/// The source used for the last full redraw, compared against InputManager.LastInputSource to
	/// skip needless redraws.
	/// </summary>
	private InputSource _lastInputSource;
	/// <summary>
	/// Set only by UpdateWithActionName; when true, an empty ActionName still shows the prompt
	/// frame with blank text.
	/// </summary>
	bool _showEvenWithoutButton;
	public override void _EnterTree()
	{
		base._EnterTree();
		InputManager.OnLastInputSourceChanged += OnLastInputSourceChanged;
		SettingsManager.OnSettingsSaved += OnSettingsChanged;
		LocalizationManager.OnLocalChanged += OnOnLocalChanged;
	}

	public override void _Ready()
	{
		base._Ready();
		// Forced because the stored source may already equal the current one, which would
		// otherwise skip the first draw.
		UpdateUI(true);
		
		if(Button.IsValid())
			Button.Visible = IsClickable;
	}
	
	public override void _ExitTree()
	{
		base._ExitTree();
		InputManager.OnLastInputSourceChanged -= OnLastInputSourceChanged;
		SettingsManager.OnSettingsSaved -= OnSettingsChanged;
		LocalizationManager.OnLocalChanged -= OnOnLocalChanged;
	}

	void OnSettingsChanged()
	{
		UpdateUI(true);
	}

	void OnLastInputSourceChanged(InputSource obj)
	{
		// Not forced, so only a change between the keyboard/mouse family and other sources leads
		// to a redraw.
		UpdateUI();
	}

	void OnOnLocalChanged(string locale)
	{
		UpdateUI(true);
	}

	public void UpdateWithActionName(string actionName, string description, bool showEvenWithoutButton = false)
	{
		_showEvenWithoutButton = showEvenWithoutButton;
		ActionName = actionName;
		Description = description;
		UpdateUI(true);
	}
	
	void UpdateUI(bool force = false)
	{
		UpdateContent(force);
	}

	void UpdateContent(bool force = false)
	{
		var lastInputSource = InputManager.LastInputSource;
		if(lastInputSource == _lastInputSource && !force)
			return;

		// Example: Mouse to Keyboard gives true == true, so the update stops and _lastInputSource
		// stays Mouse; Keyboard to a gamepad gives true vs false and redraws.
		bool lastInputWasKeyboardOrMouse = _lastInputSource == InputSource.Keyboard || _lastInputSource == InputSource.Mouse;
		bool newInputIsKeyboardOrMouse = lastInputSource == InputSource.Keyboard || lastInputSource == InputSource.Mouse;
		
		if(lastInputWasKeyboardOrMouse == newInputIsKeyboardOrMouse && !force) //we are only using keyboard or gamepad for prompts, so no need to update if we're switching between them
			return;
		
		_lastInputSource = lastInputSource;

		if (LocalizedDescription.IsValid())
			Description = LocalizedDescription.GetLocalizedValue();
		
		// With no mapping for this source, the method returns before anything is hidden, so the
		// previous visuals remain.
		if (!InputButtonMappingManager.Instance.InputSourceButtonMappings.TryGetValue(lastInputSource, out var mapping))
			return;
		
		IconBackground.GetParentControl().Visible = true;
		var showDescription = Description.IsNotNullOrEmpty();
		
		// The prompt is hidden first, so every later early return leaves it hidden while the
		// description part stays updated.
		PromptControl.Visible = false;

		ActionText.Visible = showDescription;
		ActionText.Text = Description;
		
		foreach (var spacer in Spacers)
		{
			spacer.Visible = showDescription;
		}
		
		Background.Visible = showDescription;
		
		
		if(InputManager.IsInputSourceGamepad(lastInputSource) && !ShowOnGamepad)
			return;

		if(InputManager.IsInputSourceKeyboardOrMouse(lastInputSource) && !ShowOnKeyboard)
			return;

		if (string.IsNullOrEmpty(ActionName))
		{
			if (_showEvenWithoutButton)
			{
				PromptControl.Visible = true;
				IconBackground.Visible = false;
				IconBackground.SelfModulate = Colors.White;
				IconBackground.GetParentControl().Visible = false;
				Icon.Visible = false;
				Icon.Texture = null;
				Text.Text = String.Empty;
				TextHolder.Visible = true;
			}
			return;
		}
		var events = InputMap.ActionGetEvents(ActionName);
		
		// If any event of the other action resolves in this source's mapping, the prompt stays
		// hidden.
		if (DontShowIfActionIsMapped != null && !DontShowIfActionIsMapped.IsEmpty)
		{
			var otherEvents = InputMap.ActionGetEvents(DontShowIfActionIsMapped);

			foreach (var otherEvent in otherEvents)
			{
				if (mapping.GetForInputEvent(otherEvent) != null)
				{
					return;
				}
			}
			
			//hack to support up, down, left, right so simultaneous vertical and horizontal inputs don't show up
			if (lastInputSource == InputSource.Keyboard || lastInputSource == InputSource.Mouse)
			{
				foreach (var otherEvent in otherEvents)
				{
					if (otherEvent is InputEventKey)
					{
						return;
					}
				}
			}
		}

		// The first event, in InputMap order, that has a mapping entry decides the prompt.
		foreach (var e in events)
		{
			var button = mapping.GetForInputEvent(e);
			if (button != null)
			{
				PromptControl.Visible = true;

				// Without an icon, the plain background shows the event's text; with an icon and
				// ShowBackgroundForIcon set, a gray background sits behind it.
				IconBackground.Visible = button.Icon == null;
				IconBackground.SelfModulate = Colors.White;
				if (button.Icon != null && ShowBackgroundForIcon)
				{
					IconBackground.Visible = true;
					IconBackground.SelfModulate = Colors.Gray;
				}
				Icon.Visible = button.Icon != null;
				Icon.Texture = button.Icon;
				Text.Text = button.Icon == null ? e.AsText() : String.Empty;
				TextHolder.Visible = button.Icon == null;
				
				return;
			}
		}

		// Reached only when no event matched the mapping, so on a gamepad the prompt stays hidden.
		if (lastInputSource == InputSource.Keyboard || lastInputSource == InputSource.Mouse)
		{
			foreach (var e in events)
			{
				if (e is InputEventKey key)
				{ 
					PromptControl.Visible = true;

					// Prefers KeyLabel, then PhysicalKeycode, then Keycode. For example, an event
					// with KeyLabel None and a physical code set uses the physical code.
					var keycode = key.KeyLabel != Key.None
						? key.KeyLabel
						: key.PhysicalKeycode != Key.None
							? key.PhysicalKeycode
							: key.Keycode;
					
					
					IconBackground.Visible = true;
					IconBackground.SelfModulate = Colors.White;
					Icon.Visible = false;
					Text.Text = keycode == Key.Escape ? "ESC" : OS.GetKeycodeString(keycode);
					TextHolder.Visible = true;
						
					return;
				}
			}
		}
	}

	/// <summary>
	/// Passes this control to the subscriber and does nothing when OnButtonPressed is null.
	/// </summary>
	void OnButtonClicked() => OnButtonPressed?.Invoke(this);
}
