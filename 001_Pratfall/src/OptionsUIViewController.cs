/*
 * Drives a tabbed options screen: each entry in TabBarItems is a content view, and the entry at
 * _currentTabIndex is the one shown and forwarded focus and per-frame updates. The controller
 * subscribes to the two button prompts while in the tree. When the cursor is visible it turns
 * tab-next and tab-prev actions into tab switches, and turns reset actions into a reset of one
 * focused control or a confirmed reset of the whole active tab. Cancel and the back prompt hide
 * the screen one frame later. The gamepad or keyboard hint controls are swapped whenever the last
 * input source changes.
 */
using Godot;

[GlobalClass]
public partial class OptionsUIViewController : UIViewControllerBase
{
    #region Export variables

    [ExportGroup("Mappings")]
    [Export]
    public ColorRect Background;

    [Export]
    public TabBar TabBar;

    [Export]
    public OptionsContentUIViewBase[] TabBarItems;

    [Export]
    public ButtonPromptControl ResetCategoryButtonPrompt;

    [Export]
    public ButtonPromptControl BackButtonPrompt;

    [Export]
    public Control ShowGamepadControl;

    [Export]
    public Control ShowKeyboardControl;

    #endregion

    #region Variables

    /// <summary>
    /// Holds the source seen on the previous UpdateInputChange call, so the hint controls are only
    /// touched when the source actually changes.
    /// </summary>
    private InputSource _lastInputSource;

    /// <summary>
    /// Indexes TabBarItems directly, so the array needs at least as many entries as TabBar has
    /// tabs.
    /// </summary>
    private int _currentTabIndex = 0;

    private UIControlBase _currentControl;

    private Control _currentNode;

    #endregion

    #region UIViewControllerBase Implementations

    public override void _EnterTree()
    {
        base._EnterTree();

        // These subscriptions are paired with the unsubscriptions in _ExitTree, so re-entering the
        // tree does not attach the handlers twice.
        if (ResetCategoryButtonPrompt.IsValid())
        {
            ResetCategoryButtonPrompt.OnButtonPressed += OnResetCategoryButtonPressed;
        }

        if (BackButtonPrompt.IsValid())
        {
            BackButtonPrompt.OnButtonPressed += OnButtonPressed;
        }
    }

    public override void _Ready()
    {
        base._Ready();

        // All views start hidden, and only the one later passed to SetTabActive is made visible.
        foreach (var item in TabBarItems)
        {
            item.Visible = false;
            item.OptionsViewController = this;
        }

        // If the current input source equals the field's default value, the early return in
        // UpdateInputChange leaves both hint controls as set in the scene.
        UpdateInputChange();
    }

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();

        // Restores the tab bar to the last selected index when the screen is shown again.
        TabBar.SetCurrentTab(_currentTabIndex);
    }

    public override void _ExitTree()
    {
        base._ExitTree();

        if (ResetCategoryButtonPrompt.IsValid())
        {
            ResetCategoryButtonPrompt.OnButtonPressed -= OnResetCategoryButtonPressed;
        }

        if (BackButtonPrompt.IsValid())
        {
            BackButtonPrompt.OnButtonPressed -= OnButtonPressed;
        }
    }

    private void OnResetCategoryButtonPressed(ButtonPromptControl prompt)
    {
        ShowResetAllDialog();
    }

    private void OnButtonPressed(ButtonPromptControl prompt)
    {
        CloseOptionsUI();
    }

    public void CloseOptionsUI()
    {
        // Hiding waits one frame, and the validity check guards against the node being freed in
        // between.
        WaitFrameJob.Create((_) =>
        {
            if (this.IsValid())
            {
                Hide();
            }
        });
    }

    public override void OnGuiFocusChanged(Control node)
    {
        base.OnGuiFocusChanged(node);

        // Non-UIControlBase nodes clear _currentControl but are still kept in _currentNode, which
        // lets the reset action fall back to an InputRemappingButton.
        if (node is UIControlBase control)
        {
            _currentControl = control;

            var activeView = GetActiveTabView();
            if (activeView.IsValid())
            {
                // The active view remembers its last focused control.
                activeView.LastFocusedControl = node;
                activeView.OnGuiFocusChanged(node);
            }
        }
        else
        {
            _currentControl = null;
        }

        _currentNode = node;
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);

        // Tab switching, resets and forwarding to the active view all stop while the cursor is
        // hidden.
        if (!InputManager.IsCursorVisible)
        {
            return;
        }

        if (Input.IsActionJustPressed(InputActions.UiTabNext))
        {
            var index = _currentTabIndex;
            // Wraps forward. With 3 tabs, index 2 gives (2 + 1) % 3 = 0.
            index = (index + 1) % TabBar.TabCount;
            TabBar.SetCurrentTab(index);
            SetTabActive(index);
        }

        if (Input.IsActionJustPressed(InputActions.UiTabPrev))
        {
            var index = _currentTabIndex;
            // Adding TabCount keeps the value non-negative before the modulo. With 3 tabs, index 0
            // gives (0 - 1 + 3) % 3 = 2.
            index = (index - 1 + TabBar.TabCount) % TabBar.TabCount;
            TabBar.SetCurrentTab(index);
            SetTabActive(index);
        }

        // Reset to default.
        if (Input.IsActionJustPressed(InputActions.UiResetOption))
        {
            if (_currentControl.IsValid())
            {
                _currentControl.ApplyDefaultValue();

                UISoundManager.Instance.Play(UISoundType.Click);
            }
            else if (_currentNode.IsValid()
                  && _currentNode is InputRemappingButton inputRemappingButton)
            {
                inputRemappingButton.ApplyDefaultValue();

                UISoundManager.Instance.Play(UISoundType.Click);
            }
        }

        // Reset current category to default.
        if (Input.IsActionJustPressed(InputActions.UiResetCategoryOption))
        {
            ShowResetAllDialog();
        }

        var activeTabView = GetActiveTabView();
        if (activeTabView.IsValid())
        {
            try
            {
                activeTabView.OnUIUpdate(delta);
            }
            catch { }
        }

        // Checked every frame, so the hints follow input-source changes while the screen is open.
        UpdateInputChange();
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);

        if (!IsVisible() || !InputManager.IsCursorVisible)
        {
            return;
        }

        if (inputEvent.IsActionPressed(InputActions.UiCancel, false, false))
        {
            // The input is marked handled during this event; hiding is deferred by one frame
            // through WaitFrameJob.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create((_) =>
            {
                if (this.IsValid())
                {
                    Hide();
                }
            });
        }
    }

    #endregion

    #region OptionsUIViewController Implementations

    public void UpdateInputChange()
    {
        var currentInputSource = InputManager.LastInputSource;
        if (currentInputSource == _lastInputSource)
        {
            return;
        }

        // The two checks run independently. A source that matches neither leaves both controls
        // unchanged but is still recorded below.
        if (InputManager.IsInputSourceGamepad(currentInputSource))
        {
            ShowKeyboardControl.Visible = false;
            ShowGamepadControl.Visible = true;
        }

        if (InputManager.IsInputSourceKeyboardOrMouse(currentInputSource))
        {
            ShowGamepadControl.Visible = false;
            ShowKeyboardControl.Visible = true;
        }

        _lastInputSource = currentInputSource;
    }

    public void SetTabActive(int index)
    {
        // The outgoing view is only notified if it is currently visible, so OnViewDidDisappear
        // fires once per real hide.
        var activeTabView = GetActiveTabView();
        if (activeTabView.IsValid())
        {
            if (activeTabView.IsVisible())
            {
                activeTabView.Visible = false;
                activeTabView.OnViewDidDisappear();
            }
        }

        // Must change before the second lookup, since GetActiveTabView reads this field.
        _currentTabIndex = index;

        activeTabView = GetActiveTabView();
        if (activeTabView.IsValid())
        {
            activeTabView.Visible = true;
            activeTabView.OnViewDidAppear();
        }
    }

    private OptionsContentUIViewBase GetActiveTabView()
    {
        return TabBarItems[_currentTabIndex];
    }

    private void ShowResetAllDialog()
    {
        // The view is captured now, so the confirmation resets this tab even if the tab changes
        // while the dialog is open.
        var tabView = GetActiveTabView();
        if (tabView.IsValid())
        {
            var showOptions = new DialogUIShowOptions
            {
                Title = Localization.DialogResetSettingsCategoryTitleText,

                Message = Localization.DialogResetSettingsCategoryText,

                OkButtonText = Localization.DialogYesText,

                CancelButtonText = Localization.DialogNoText
            };

            DialogUIViewController.Instance.Show(showOptions, (result) =>
            {
                if (result)
                {
                    // Every UIControlBase anywhere under the tab is reset, and then the tab gets
                    // its own OnResetCategory hook before settings are saved.
                    tabView.FindChildrenRecursive<UIControlBase>((control) =>
                    {
                        if (control.IsValid())
                        {
                            control.ApplyDefaultValue();
                        }
                    });

                    tabView.OnResetCategory();
                    UISoundManager.Instance.Play(UISoundType.Click);

                    SettingsManager.SaveSettings(3f);
                }
            });
        }
    }

    private void ApplySettings()
    {
        SettingsManager.SaveSettings(3f);
    }

    #endregion
}
