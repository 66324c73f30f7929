// Part of the stand-in for the Unity engine (not engine code): a rigidbody that keeps its
// velocity and settings; forces change the velocity, but nothing integrates it (no solver).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public float mass { get; set; } = 1f;

        public bool isKinematic { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force:
                    velocity += force * (Time.fixedDeltaTime / m);
                    break;
                case ForceMode.Acceleration:
                    velocity += force * Time.fixedDeltaTime;
                    break;
                case ForceMode.Impulse:
                    velocity += force / m;
                    break;
                default:
                    velocity += force;
                    break;
            }
        }

        // The push falls off linearly to zero at the radius; upwardsModifier lowers the centre
        // of the explosion, which lifts the push.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 centre = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 offset = transform.position - centre;
            float distance = offset.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 dir = distance > 1e-5f ? offset / distance : Vector3.up;
            AddForce(dir * (explosionForce * falloff), mode);
        }
    }
}
