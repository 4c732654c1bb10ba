// Stand-in for UnityEngine's Physics2D (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public static class Physics2D
    {
        // Boxes are axis-aligned; a collider holding the origin is ignored.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 unit = direction.normalized;
            Collider2D best = null;
            float bestDistance = float.PositiveInfinity;
            Vector2 bestNormal = Vector2.zero;
            float hitDistance;
            Vector2 normal;
            if (unit.sqrMagnitude == 0f)
            {
                return new RaycastHit2D();
            }
            // Only BoxCollider2D components are tested, so circle, polygon and other 2D colliders
            // are never hit, while Unity's Raycast tests every enabled Collider2D.
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                if (IsCandidate(box, layerMask) && IntersectBox(box.bounds, origin, unit, out hitDistance, out normal)
                    && hitDistance <= distance && hitDistance < bestDistance)
                {
                    best = box;
                    bestDistance = hitDistance;
                    bestNormal = normal;
                }
            }
            return best == null ? new RaycastHit2D() : new RaycastHit2D(best, origin + unit * bestDistance, bestNormal);
        }

        private static bool IsCandidate(Collider2D collider, int layerMask)
        {
            GameObject owner = collider.gameObject;
            return collider.enabled && owner != null && owner.activeInHierarchy && ((1 << owner.layer) & layerMask) != 0;
        }

        private static bool IntersectBox(Bounds box, Vector2 origin, Vector2 direction, out float hitDistance, out Vector2 normal)
        {
            Vector3 min = box.min;
            Vector3 max = box.max;
            float exit = float.PositiveInfinity;
            hitDistance = float.NegativeInfinity;
            normal = Vector2.zero;
            if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y)
            {
                return false;
            }
            return Slab(true, origin.x, direction.x, min.x, max.x, ref hitDistance, ref exit, ref normal)
                && Slab(false, origin.y, direction.y, min.y, max.y, ref hitDistance, ref exit, ref normal)
                && hitDistance <= exit && hitDistance >= 0f;
        }

        private static bool Slab(bool xAxis, float o, float d, float low, float high, ref float enter, ref float exit, ref Vector2 normal)
        {
            if (Math.Abs(d) < 1E-12f)
            {
                return o >= low && o <= high;
            }
            float t1 = (low - o) / d;
            float t2 = (high - o) / d;
            if (Math.Min(t1, t2) > enter)
            {
                enter = Math.Min(t1, t2);
                float face = d > 0f ? -1f : 1f;
                normal = xAxis ? new Vector2(face, 0f) : new Vector2(0f, face);
            }
            exit = Math.Min(exit, Math.Max(t1, t2));
            return true;
        }
    }
}
