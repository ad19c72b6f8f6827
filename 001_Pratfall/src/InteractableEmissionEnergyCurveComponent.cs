/*
 * Drives the glow of one mesh from a curve over a fixed time. On ready the mesh gets its own copy
 * of its surface 0 material. The start activation runs a timed job that samples EmissionCurve with
 * the progress value LerpJob passes and writes it to the copy's emission energy. The cancel
 * activation stops that job and sets emission energy to zero.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableEmissionEnergyCurveComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public InteractableComponent InteractableComponent;
	[Export] public MeshInstance3D TargetMesh;
	[Export] public Curve EmissionCurve;
	[Export] public float Duration = 1f;
	[Export] public ActivationStrategy StartActivation;
	[Export] public ActivationStrategy CancelActivation;

	private StandardMaterial3D _material;
	private JobHandle _job;

	public void OnReady() 
	{
		// Duplicating first limits the glow to this mesh instead of every mesh sharing the
		// material. The cast throws if surface 0 is not a StandardMaterial3D.
		_material = (StandardMaterial3D)TargetMesh.GetActiveMaterial(0).Duplicate();
		TargetMesh.SetSurfaceOverrideMaterial(0, _material);

		// The field is overwritten with the returned instance, which is what OnDestroy cleans up.
		StartActivation = StartActivation.Instantiate(Entity, InteractableComponent, (entity, activation) => 
		{
			StartAnimation();
		});

		CancelActivation = CancelActivation.Instantiate(Entity, InteractableComponent, (entity, activation) => 
		{
			Job.Cancel(ref _job);

			_material.EmissionEnergyMultiplier = 0f;
		});
	}

    public void OnDestroy()
    {
		StartActivation.CleanupIfNotNull();
		CancelActivation.CleanupIfNotNull();
    }

    private void StartAnimation() 
	{
		// While a job is still valid, further start activations are ignored, so animations never
		// stack.
		if (_job.IsValid()) return;
		
		_job = LerpJob.Create((j, p) => 
		{
			// Skips writing if the mesh was freed while the job is still running.
			if (TargetMesh.IsValid()) 
			{
				ApplyEmission(p);
			}
		}, (j) => 
		{
		}, Duration);
	}

	private void ApplyEmission(float p) 
	{
		float energy = EmissionCurve.Sample(p);
		_material.EmissionEnergyMultiplier = energy;
	}
}
