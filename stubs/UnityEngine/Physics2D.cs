// Stand-in for UnityEngine's Physics2D (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    // Only ray casts are answered. Bodies are not simulated.
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        private static bool s_QueriesHitTriggers = true;

        public static bool queriesHitTriggers
        {
            get { return s_QueriesHitTriggers; }
            set { s_QueriesHitTriggers = value; }
        }

        // Casts a ray against every enabled BoxCollider2D and CircleCollider2D on an active object whose layer is in
        // layerMask and whose z lies in [minDepth, maxDepth]. Boxes are axis-aligned (size times the object's scale,
        // centred at its position plus the scaled offset). Returns the nearest hit with its entry point, the outward
        // normal of the face entered and the distance; an empty hit when nothing is hit. A collider that contains the
        // ray's origin is ignored.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            Vector2 unit = direction.normalized;
            if (unit.sqrMagnitude == 0f)
            {
                return new RaycastHit2D();
            }

            if (distance < 0f || float.IsNaN(distance))
            {
                distance = Mathf.Infinity;
            }

            Collider2D best = null;
            float bestDistance = float.PositiveInfinity;
            Vector2 bestNormal = Vector2.zero;

            BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
            for (int i = 0; i < boxes.Length; i++)
            {
                BoxCollider2D box = boxes[i];
                if (!IsCandidate(box, layerMask, minDepth, maxDepth))
                {
                    continue;
                }

                float hitDistance;
                Vector2 normal;
                if (IntersectBox(box.bounds, origin, unit, out hitDistance, out normal)
                    && hitDistance <= distance && hitDistance < bestDistance)
                {
                    best = box;
                    bestDistance = hitDistance;
                    bestNormal = normal;
                }
            }

            CircleCollider2D[] circles = Object.FindObjectsOfType<CircleCollider2D>();
            for (int i = 0; i < circles.Length; i++)
            {
                CircleCollider2D circle = circles[i];
                if (!IsCandidate(circle, layerMask, minDepth, maxDepth))
                {
                    continue;
                }

                float hitDistance;
                Vector2 normal;
                Vector3 center = circle.worldCenter;
                if (IntersectCircle(new Vector2(center.x, center.y), circle.worldRadius, origin, unit, out hitDistance, out normal)
                    && hitDistance <= distance && hitDistance < bestDistance)
                {
                    best = circle;
                    bestDistance = hitDistance;
                    bestNormal = normal;
                }
            }

            if (best == null)
            {
                return new RaycastHit2D();
            }

            float fraction = float.IsInfinity(distance) ? 0f : (distance > 0f ? bestDistance / distance : 0f);
            return new RaycastHit2D(best, origin + unit * bestDistance, bestNormal, bestDistance, fraction);
        }

        private static bool IsCandidate(Collider2D collider, int layerMask, float minDepth, float maxDepth)
        {
            if (collider == null || !collider.enabled)
            {
                return false;
            }

            GameObject owner = collider.gameObject;
            if (owner == null || !owner.activeInHierarchy)
            {
                return false;
            }

            if (((1 << owner.layer) & layerMask) == 0)
            {
                return false;
            }

            if (collider.isTrigger && !s_QueriesHitTriggers)
            {
                return false;
            }

            float z = collider.transform.position.z;
            return z >= minDepth && z <= maxDepth;
        }

        // Slab test. The normal is that of the face through which the ray enters.
        private static bool IntersectBox(Bounds box, Vector2 origin, Vector2 direction, out float hitDistance, out Vector2 normal)
        {
            hitDistance = 0f;
            normal = Vector2.zero;

            Vector3 min = box.min;
            Vector3 max = box.max;
            if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y)
            {
                return false;
            }

            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            Vector2 enterNormal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = origin[axis];
                float d = direction[axis];
                float low = min[axis];
                float high = max[axis];
                if (Math.Abs(d) < 1E-12f)
                {
                    if (o < low || o > high)
                    {
                        return false;
                    }

                    continue;
                }

                float t1 = (low - o) / d;
                float t2 = (high - o) / d;
                float near = Math.Min(t1, t2);
                float far = Math.Max(t1, t2);
                if (near > enter)
                {
                    enter = near;
                    enterNormal = Vector2.zero;
                    enterNormal[axis] = d > 0f ? -1f : 1f;
                }

                if (far < exit)
                {
                    exit = far;
                }
            }

            if (enter > exit || enter < 0f)
            {
                return false;
            }

            hitDistance = enter;
            normal = enterNormal;
            return true;
        }

        private static bool IntersectCircle(Vector2 center, float radius, Vector2 origin, Vector2 direction,
            out float hitDistance, out Vector2 normal)
        {
            hitDistance = 0f;
            normal = Vector2.zero;

            Vector2 toCenter = center - origin;
            if (toCenter.sqrMagnitude < radius * radius)
            {
                return false;
            }

            float along = Vector2.Dot(toCenter, direction);
            float perpendicular = toCenter.sqrMagnitude - along * along;
            float radiusSquared = radius * radius;
            if (along < 0f || perpendicular > radiusSquared)
            {
                return false;
            }

            hitDistance = along - (float)Math.Sqrt(radiusSquared - perpendicular);
            if (hitDistance < 0f)
            {
                hitDistance = 0f;
            }

            normal = (origin + direction * hitDistance - center).normalized;
            return true;
        }
    }
}
