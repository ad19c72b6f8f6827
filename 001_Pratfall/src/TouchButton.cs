using Godot;

/// <summary>
/// A virtual on-screen button. Reports its pressed state continuously while held.
/// </summary>
[GlobalClass]
public partial class TouchButton : TouchControl
{
	[Export] public bool IsEnabled = true;

	[Export] public string Title;
	[Export] public Texture2D Texture;

	[ExportGroup("Mappings")]
	[Export] public Label TitleLabel;
	[Export] public TextureRect IconRect;
	[Export] public TextureRect BackgroundRect;

	public bool IsPressed { get; private set; }

	int _touchIndex = -1;

	public override void _Ready()
	{
		base._Ready();

		if (!string.IsNullOrEmpty(Title))
		{
			TitleLabel.Text = Title;
		}

		if (Texture.IsValid())
		{
			IconRect.Texture = Texture;
		}
	}

	public override void _Input(InputEvent inputEvent)
	{
		// Releases are still handled while disabled, so a held finger is let go cleanly.
		if (inputEvent is not InputEventScreenTouch touch)
		{
			return;
		}

		if (touch.Pressed)
		{
			// Only one finger owns the button; a second press while held is ignored even inside
			// the rect.
			if (IsEnabled && _touchIndex == -1 && GetGlobalRect().HasPoint(touch.Position))
			{
				_touchIndex = touch.Index;
				IsPressed = true;
				GetViewport().SetInputAsHandled();
			}
		}
		else if (touch.Index == _touchIndex)
		{
			_touchIndex = -1;
			IsPressed = false;
			GetViewport().SetInputAsHandled();
		}
	}
}
