/*
 * Scales a boss's hit points to the number of players when it becomes ready, then waits for a
 * player to enter the trigger area. On that first entry it binds the HUD boss health bar to this
 * entity, fades it in and animates its size. The bar is hidden again when the boss dies or this
 * component is destroyed.
 */
using Godot;


[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class BossHealthComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public Area3D Trigger;
	[Export] public int HealthPerPlayer = 200;

    private bool _isTriggered;
	
    public void OnReady()
    {
        var count = PlayerManager.Instance.GetAllPlayer().Count;
        // Both max and start points use this product; for example, 200 per player with 4 players
        // gives 800.
        var health = (ushort)(HealthPerPlayer * count);
        Entity.HitPointsComponent.MaxHitPoints = health;
        Entity.HitPointsComponent.StartHitPoints = health;
    }

    public void OnStart()
    {
        Trigger.BodyEntered += TriggerOnBodyEntered;
        Entity.DeathComponent.OnDeath += () =>
        {
            PlayerHudController.Instance.BossHealthBar.Visible = false;
        };
    }

    public void OnDestroy() {
      // The HUD singleton is checked first because it may no longer be valid while this component
      // is being destroyed.
      if (PlayerHudController.Instance.IsValid()) {
        PlayerHudController.Instance.BossHealthBar.Visible = false;
      }
    }

	private void TriggerOnBodyEntered(Node3D body)
	{
		// Only the first player entry shows the bar; later entries are ignored.
		if (_isTriggered) return;
		
		if (body is Player)
		{
		    _isTriggered = true;
		    PlayerHudController.Instance.BossHealthBar.SetTargetEntity(Entity);
		    PlayerHudController.Instance.BossHealthBar.Visible = true;
			PlayerHudController.Instance.BossHealthBar.Label.Text = Localization.EnemyEvilYarnball;
		    
		    // The bar starts transparent so the lerp callback can blend it toward white by
		    // progress p, skipping updates once this component is invalid.
		    PlayerHudController.Instance.BossHealthBar.Modulate = Colors.Transparent;
		    
			LerpJob.Create((j, p) =>
				{
					if(this.IsValid()) PlayerHudController.Instance.BossHealthBar.Modulate = Colors.Transparent.Lerp(Colors.White,p);
				}, null, 0.5, null
			);
			
			PlayerHudController.Instance.BossHealthBar.AnimateSize(800f, 2000f, 5f);
		}
	}
}
