using Godot;

[GlobalClass]
public partial class Generator_SpawnPipe : Generator_SpawnObjectCelled
{
	[Export] public float Radius = 3;
	[Export] public float Length = 30;
	[Export] public float StepSize = 2;
	[Export] public Vector3 DirectionAxis = new Vector3(1, 0, 0);
	[Export] public float PipeChance = 30.0f;

	protected override void RunObjectSDF(Vector3I pos, Vector3I pipePos, Vector3 rotation, ref float depth)
	{
		// Offset from the object's position, so the shape is centred on it.
		Vector3 localPos = pos - pipePos;

		// Build the rotation basis
		Basis rotBasis = new Basis(Quaternion.FromEuler(new Vector3(
			Mathf.DegToRad(rotation.X),
			Mathf.DegToRad(rotation.Y),
			Mathf.DegToRad(rotation.Z)
		)));

		// Apply the inverse rotation to transform the global point into the local shape space
		localPos = rotBasis.Inverse() * localPos;

		// Calculate the shape in local space
		float halfLen = Length * 0.5f;
		// The capsule runs along local Z, Length long; clamping gives the nearest point on its
		// core segment.
		float clampedZ = Mathf.Clamp(localPos.Z, -halfLen, halfLen);
		Vector3 closestPointOnLine = new Vector3(0, 0, clampedZ);
		// Negative inside the capsule, zero on its surface.
		float distToCapsule = (localPos - closestPointOnLine).Length() - Radius;

		// Apply to depth
		depth = VoxelField3D.SmoothMax(depth, -distToCapsule, 0.5f);
	}
}
