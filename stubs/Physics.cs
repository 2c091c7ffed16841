// Stand-in for Unity's physics and camera: box colliders (axis-aligned, centred on their object),
// Physics.Raycast and OverlapSphere, and Camera.ScreenPointToRay as a straight top view.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders => Engine.Active().SelectMany(g => g.GetComponents<Collider>());

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

        /// <summary>The nearest active collider that the ray enters.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Colliders)
            {
                float near = 0, far = float.MaxValue;
                Vector3 lo = c.min, hi = c.max;
                // Here near starts at 0, so a ray that begins inside a box hits it at distance 0,
                // unlike Unity, whose Raycast ignores colliders that contain the origin.
                if (Slab(origin.x, direction.x, lo.x, hi.x, ref near, ref far) && Slab(origin.y, direction.y, lo.y, hi.y, ref near, ref far)
                    && Slab(origin.z, direction.z, lo.z, hi.z, ref near, ref far) && near < hitInfo.distance)
                {
                    // The distance is measured in lengths of direction here, unlike Unity, which
                    // normalises the direction and reports world units.
                    hitInfo = new RaycastHit { distance = near, collider = c, point = origin + direction * near };
                }
            }
            return !(hitInfo.collider is null);
        }

        static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (d == 0) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }

        /// <summary>The active colliders whose box lies within the radius of the point.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders.Where(c =>
        {
            Vector3 lo = c.min, hi = c.max;
            float dx = Math.Max(Math.Max(lo.x - position.x, 0), position.x - hi.x);
            float dy = Math.Max(Math.Max(lo.y - position.y, 0), position.y - hi.y);
            float dz = Math.Max(Math.Max(lo.z - position.z, 0), position.z - hi.z);
            return dx * dx + dy * dy + dz * dz <= radius * radius;
        }).ToArray();
    }

    public class Camera : Behaviour
    {
        /// <summary>A top view: straight down from (camera.x + p.x, camera.y, camera.z + p.y).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + pos.x, c.y, c.z + pos.y), Vector3.down);
        }
    }
}
