/*
 * Checks that LookingAtSafe, called from a point away from the origin, builds a basis that faces
 * the target.
 */
using Godot;
using Xunit;

namespace Tests.World
{
    public class PhysicsHelperTests
    {
        [Fact]
        public void BasisLookingAtSafe_FromAwayFromOrigin_FacesTarget()
        {
            var from = new Vector3(10, 0, 0);
            var target = new Vector3(10, 0, -5);

            var basis = default(Basis).LookingAtSafe(from, target, Vector3.Up);

            // Godot bases face along negative Z, so -Z must equal the unit direction (0, 0, -1).
            Assert.True((-basis.Z).IsEqualApprox((target - from).Normalized()), $"forward {-basis.Z}");
        }
    }
}
