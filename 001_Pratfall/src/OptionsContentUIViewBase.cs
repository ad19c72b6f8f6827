/*
 * Base for one page of options UI. On ready it collects its direct UIControlBase children, hides
 * them at alpha 0 and fills in text, and it refreshes text on every locale change while in the
 * tree. Each appearance restores focus and starts one Job per child that fades it in, staggered by
 * the child's index. Disappearing cancels those jobs and hides the children again. _fadeJobs holds
 * the running handles so they can be cancelled.
 */
using Godot;
using System;
using ImGuiNET;
using Godot.Collections;
using System.Collections.Generic;

public abstract partial class OptionsContentUIViewBase : Control
{
	[ExportGroup("Mappings")]
	[Export] public Control DefaultFocusControl;
	
	
	public Control LastFocusedControl { get; set; }

	public OptionsUIViewController OptionsViewController { get; set; }
	
	protected List<UIControlBase> Controls;

	[ExportGroup("Fade Settings")]
	[Export]
	public double FadeInDuration = 0.35;    // 总时长
	[Export]
	public double FadeDelay = 0.05;         // 延时
	[Export]
	public double FadeDelayPerRow = 0.08;   // 每行
	private List<JobHandle> _fadeJobs;       // 保存每个子控件的 Job
	public override void _EnterTree()
	{
		base._EnterTree();
		LocalizationManager.OnLocalChanged += OnOnLocalChanged;
	}

	public override void _Ready()
	{
		base._Ready();
		// Keeps this node processing while the scene tree is paused.
		ProcessMode = ProcessModeEnum.Always;
		UpdateChildrenControls();
		SetAllChildrenControlAlpha(0f);
		try
		{
			// Exceptions from UpdateText are swallowed so a failing override does not stop _Ready.
			UpdateText();
		}
		catch (Exception ex)
		{
		
		}
	}

	public virtual void OnViewDidAppear()
	{
		// The last focused control wins over the default; if neither is valid and visible, focus
		// is left unchanged.
		if (LastFocusedControl.IsValid() && LastFocusedControl.Visible)
        {
            LastFocusedControl.GrabFocus();
        }
        else if (DefaultFocusControl.IsValid() && DefaultFocusControl.Visible)
        {
            DefaultFocusControl.GrabFocus();
        }
		SetAllChildrenControlAlpha(0f);
        StartFadeIn();
	}

	public virtual void OnViewDidDisappear()
    {
		CancelAllFadeJobs();
		SetAllChildrenControlAlpha(0f);
    }
	
	public override void _ExitTree()
	{
		base._ExitTree();
		LocalizationManager.OnLocalChanged -= OnOnLocalChanged;
	}
	
	public virtual void OnUIUpdate(double delta)
	{
	}

	private void OnOnLocalChanged(string locale)
	{
		try
		{
			UpdateText();
		}
		catch (Exception ex)
		{
		
		}
	}
	
	public virtual void OnGuiFocusChanged(Control node)
	{
	}

	private void StartFadeIn()
	{
		for (var index = 0; index < Controls.Count; index++)
		{
			var controlBase = Controls[index];
			if (!controlBase.IsValid())
			{
				continue;
			}
			
			// With the defaults, the child at index 2 waits 0.05 + 0.08 * 2 = 0.21s, then fades
			// over 0.35s.
			var delay = FadeDelay + FadeDelayPerRow * index; // 根据 index 计算延时
			double passedTime = -delay;                      // 负数 = 等待延时
			var target = controlBase;

			var job = Job.Create(delegate(JobHandle job, double delta)
			{
				passedTime += delta;

				// During the delay passedTime is negative, so t clamps to 0 and the child stays
				// hidden.
				double t = Mathf.Clamp(passedTime / FadeInDuration, 0d, 1d);
				if (target.IsValid())
					target.SetAlpha((float)t);

				// 动画完成，移除和 Cancel
				if (passedTime >= FadeInDuration)
				{
					// Finished jobs leave _fadeJobs, so CancelAllFadeJobs only sees ones still
					// running.
					_fadeJobs.Remove(job); // 移除
					Job.Cancel(ref job);   // Cancel 传引用
				}
			}, null);

			_fadeJobs.Add(job);
		}
	}

	private void CancelAllFadeJobs()
	{
		foreach (JobHandle job in _fadeJobs)
		{
			// A foreach variable cannot be passed by ref, so the handle is copied first.
			JobHandle handle = job;
			Job.Cancel(ref handle);
		}
		_fadeJobs.Clear();
	}

	public virtual void OnResetCategory()
	{

	}

	protected virtual void UpdateText()
	{}

	protected virtual void UpdateChildrenControls()
	{
		var nodes = GetChildren();
		// The first call creates both lists; later calls also cancel any running fades.
		if (Controls == null)
		{
			Controls = new List<UIControlBase>(nodes.Count);
			_fadeJobs = new List<JobHandle>(nodes.Count);
		}
		else
		{
			Controls.Clear();
			Controls.Capacity = nodes.Count;
			CancelAllFadeJobs();
			_fadeJobs.Capacity = nodes.Count;
		}
		
		foreach (Node node in nodes)
		{
			// Only direct children are collected; nested UIControlBase nodes are ignored.
			if (node is UIControlBase compA)
			{
				Controls.Add(compA);
			}
		}
	}
	
	private void SetAllChildrenControlAlpha(float alpha)
	{
		// Needs Controls filled by UpdateChildrenControls first.
		foreach (var controlBase in Controls)
		{
			controlBase.SetAlpha(alpha);
		}
	}
}
