/*
 * Sets a menu dog's animation from which menu button the player is on and shows a pet icon driven
 * by the gamepad look stick. With a gamepad, viewport focus changes pick the animation; otherwise
 * each frame tests the mouse against the buttons' screen rectangles. Every request goes through
 * PlayDogAnimation, which remembers the last state sent to the shared MenuDogAnimationsComponent
 * instance.
 */
using Godot;

[GlobalClass]
public partial class MainMenuDogAnimationController : Node
{
	[Export]
	public Button HostButton;

	[Export]
	public Button LocalButton;

	[Export]
	public Button QuitButton;
	
	[Export]
	public Control PetControl;

	[Export]
	public Control PetIcon;

	[Export]
	public float PetDistance = 300;

	private DogAnimationState _lastDogAnimationState;
	private Vector2 _lastControllerPetPosition;
	private float _petAmount;

	public override void _EnterTree()
	{
		base._EnterTree();
		// Paired with the removal in _ExitTree so the viewport does not keep calling into a node
		// that has left the tree.
		GetViewport().GuiFocusChanged += OnGuiFocusChanged;
	}

	public override void _ExitTree()
	{
		base._ExitTree();
		GetViewport().GuiFocusChanged -= OnGuiFocusChanged;
	}

	private void OnGuiFocusChanged(Control node)
	{
		if (InputManager.LastInputType == InputType.Gamepad)
		{
			if (node == HostButton || node == LocalButton)
			{
				PlayDogAnimation(DogAnimationState.Happy);
			}
			else if (node == QuitButton)
			{
				PlayDogAnimation(DogAnimationState.Sad);
			}
			else
			{
				PlayDogAnimation(DogAnimationState.Idle);
			}
		}
	}

	public override void _Process(double delta)
	{
		base._Process(delta);

		if (InputManager.LastInputType == InputType.Gamepad)
		{
			var controllerPetPosition = Input.GetVector(InputActions.LookLeft, InputActions.LookRight, InputActions.LookUp, InputActions.LookDown);
			// The icon is placed only when the stick value changes, so a stick held still lets the
			// icon fade out.
			if (!controllerPetPosition.IsEqualApprox(_lastControllerPetPosition))
			{
				_lastControllerPetPosition = controllerPetPosition;
				PetIcon.Visible = true;
				var parent = PetIcon.GetParentControl();
				// Centres the icon on the parent, then offsets it along the stick: a stick at
				// (1,0) with PetDistance 300 in an 800x600 parent gives (700,300), minus the
				// icon's pivot offset.
				PetIcon.Position = _lastControllerPetPosition * PetDistance + parent.Size * 0.5f - PetIcon.PivotOffsetRatio * PetIcon.Size;
				_petAmount = 1000.0f;
			}
		}

		if (_petAmount > 0.01f)
		{
			// The decay is per frame, not scaled by delta: from 1000, multiplying by 0.9 reaches
			// 0.01 after about 110 frames.
			_petAmount *= 0.9f;
			PetIcon.Visible = _petAmount > 0.01f;
		}
		else
		{
			PetIcon.Visible = false;
		}


		if (InputManager.LastInputType == InputType.Gamepad)
		{
			return;
		}
		
		var mousePosition = GetViewport().GetMousePosition();
		// Checked in order, so the two happy buttons win over the quit button, and the quit button
		// wins over the pet area.
		if (HostButton.GetGlobalRect().HasPoint(mousePosition) || LocalButton.GetGlobalRect().HasPoint(mousePosition))
		{
			PlayDogAnimation(DogAnimationState.Happy);
		}
		else if (QuitButton.GetGlobalRect().HasPoint(mousePosition))
		{
			PlayDogAnimation(DogAnimationState.Sad);
		}
		else if (PetControl.GetGlobalRect().HasPoint(mousePosition))
		{
			PlayDogAnimation(DogAnimationState.Pet);
		}
		else
		{
			PlayDogAnimation(DogAnimationState.Idle);
		}
	}

	private void PlayDogAnimation(DogAnimationState state)
	{
		// Returning before the state is stored means the same request is retried on a later call.
		if (!MenuDogAnimationsComponent.Instance.IsValid())
		{
			return;
		}

		// _Process calls this every frame, so this check keeps a running animation from being
		// restarted.
		if (_lastDogAnimationState == state)
		{
			return;
		}

		_lastDogAnimationState = state;
		MenuDogAnimationsComponent.Instance.PlayAnimation(state);
	}
}
