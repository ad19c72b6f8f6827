/*
 * Shows one buff control for each buff component found under a target entity, and falls back to
 * the local player when no valid target is set. Every frame it rebuilds the controls only when the
 * resolved entity changes, then asks each control to refresh its display.
 */
using Godot;
using System.Collections.Generic;

public partial class PlayerBuffBarController : HBoxContainer
{
    [Export] public PackedScene BuffBarControlScene;
    private List<BuffBarControl> _controls = new List<BuffBarControl>();
    private IEntity _targetEntity;
    private IEntity _lastEntity;
    
    private IEntity GetTargetEntity()
    {
        // An invalid or unset target resolves to the local player.
        if (_targetEntity.IsEntityValid()) return _targetEntity;
        return Player.LocalPlayer;
    }
    
    public void SetTargetEntity(IEntity entity)
    {
        _targetEntity = entity;
    }
    
    private void UpdateBuffBar()
    {
        // The old controls are queued for freeing and the list is cleared first, so an invalid
        // entity leaves the bar empty.
        foreach (var ctrl in this._controls)
        {
            ctrl.QueueFree();
        }
        this._controls.Clear();
        var entity = GetTargetEntity();
        if (!entity.IsEntityValid()) return;
        
        Helper.IterateChildrenRecursively<PlayerBuffComponentBase>(entity as Node3D, node => false, cmp =>
        {
            var control = BuffBarControlScene.Instantiate<BuffBarControl>();
            control.SetPlayerBuffComponent(cmp);
            this.AddChild(control);
            _controls.Add(control);
        });
    }

    public override void _Process(double delta)
    {
        base._Process(delta);
        // The check compares the resolved entity, so a target turning invalid switches to the
        // local player and triggers a rebuild.
        if (_lastEntity != GetTargetEntity())
        {
            _lastEntity = GetTargetEntity();
            UpdateBuffBar();
        }
        foreach (var ctrl in _controls)
        {
            ctrl.UpdateUI();
        }
    }
}
