// Stand-in for the Unity engine's physics: bodies, sphere and box colliders, triggers (run by EngineLoop) and raycasts.
using System;

namespace UnityEngine {
    public abstract class Collider : Component {
        public bool isTrigger;
        /// <summary>
        /// Here only the collider's own object is searched, unlike Unity, where a Rigidbody on a
        /// parent also counts.
        /// </summary>
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();

        internal abstract bool Contains(Vector3 point);
        internal abstract Vector3 ClosestPoint(Vector3 point);
        /// <summary>Distance along the unit direction to the first hit, or -1.</summary>
        internal abstract float Cast(Vector3 origin, Vector3 direction);

        internal bool Overlaps(Collider other) {
            if (other is SphereCollider sphere) {
                return (ClosestPoint(sphere.transform.position) - sphere.transform.position).magnitude < sphere.radius;
            }
            return this is SphereCollider ? other.Overlaps(this) : ((BoxCollider)this).OverlapsBox((BoxCollider)other);
        }
    }

    public class SphereCollider : Collider {
        /// <summary>
        /// The radius is not scaled by the transform in this stub, unlike Unity.
        /// </summary>
        public float radius = 0.5f;

        internal override bool Contains(Vector3 point) => (point - transform.position).magnitude < radius;

        internal override Vector3 ClosestPoint(Vector3 point) {
            Vector3 offset = point - transform.position;
            return offset.magnitude <= radius ? point : transform.position + offset.normalized * radius;
        }

        internal override float Cast(Vector3 origin, Vector3 direction) {
            Vector3 toCentre = transform.position - origin;
            float along = Vector3.Dot(toCentre, direction);
            float miss = toCentre.magnitude * toCentre.magnitude - along * along;
            if (miss > radius * radius) {
                return -1f;
            }
            float t = along - (float)Math.Sqrt(radius * radius - miss);
            return t >= 0f ? t : -1f;
        }
    }

    /// <summary>An axis-aligned box of size around the transform's position.</summary>
    public class BoxCollider : Collider {
        /// <summary>
        /// This box ignores the transform's rotation and scale and has no centre offset, unlike
        /// Unity's BoxCollider, which turns and scales with its transform.
        /// </summary>
        public Vector3 size = new Vector3(1f, 1f, 1f);

        Vector3 Min => transform.position - size / 2f;
        Vector3 Max => transform.position + size / 2f;

        internal override bool Contains(Vector3 point) =>
            point.x > Min.x && point.x < Max.x && point.y > Min.y && point.y < Max.y && point.z > Min.z && point.z < Max.z;

        internal bool OverlapsBox(BoxCollider other) =>
            Min.x < other.Max.x && other.Min.x < Max.x && Min.y < other.Max.y && other.Min.y < Max.y && Min.z < other.Max.z && other.Min.z < Max.z;

        internal override Vector3 ClosestPoint(Vector3 point) => new Vector3(
            Math.Clamp(point.x, Min.x, Max.x), Math.Clamp(point.y, Min.y, Max.y), Math.Clamp(point.z, Min.z, Max.z));

        internal override float Cast(Vector3 origin, Vector3 direction) {
            float near = 0f, far = float.MaxValue;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] min = { Min.x, Min.y, Min.z }, max = { Max.x, Max.y, Max.z };
            for (int i = 0; i < 3; i++) {
                if (Math.Abs(d[i]) < 1e-9f) {
                    if (o[i] < min[i] || o[i] > max[i]) {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1f;
        }
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        /// <summary>Each second the speed loses this share of itself.</summary>
        public float drag;
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
    }

    public static class Physics {
        /// <summary>The nearest collider along the ray, triggers included, leaving out those that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            if (direction.magnitude < 1e-5f) {
                return false;
            }
            foreach (Collider collider in Object.FindObjectsOfType<Collider>()) {
                float distance = collider.Contains(origin) ? -1f : collider.Cast(origin, direction.normalized);
                if (distance >= 0f && distance < hitInfo.distance) {
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
