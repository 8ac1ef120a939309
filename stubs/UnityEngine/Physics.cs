// Stand-in for the Unity engine: layers, box colliders, ray casts, triggers, rigidbodies, the orthographic camera
// and a flat navmesh, with only the members that the project's scripts, its start and its tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// Stands in for the project's layer settings, which its start code fills.
        /// </summary>
        public static readonly string[] layerNames = new string[32];

        /// <summary>
        /// -1 for an unknown name.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layerNames, layerName);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box around its object, not turned with it.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        Vector3 min
        {
            get { return transform.position + center - size / 2; }
        }

        Vector3 max
        {
            get { return transform.position + center + size / 2; }
        }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = min, b = max, c = other.min, d = other.max;
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }

        /// <summary>
        /// The distance along the ray to where it enters the box; a ray that starts inside misses.
        /// </summary>
        internal bool Intersect(Ray ray, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] low = { min.x, min.y, min.z };
            float[] high = { max.x, max.y, max.z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (MathF.Abs(direction[axis]) < 1e-9f)
                {
                    if (origin[axis] < low[axis] || origin[axis] > high[axis])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float t1 = (low[axis] - origin[axis]) / direction[axis];
                float t2 = (high[axis] - origin[axis]) / direction[axis];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            distance = near;
            return near >= 0 && near <= far;
        }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> s_Inside = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float distance;
            foreach (BoxCollider box in PlayerLoop.All<BoxCollider>())
            {
                if ((layerMask & 1 << box.gameObject.layer) != 0 && box.Intersect(ray, out distance) && distance <= maxDistance
                    && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        /// <summary>
        /// Moves the rigidbodies, then sends OnTriggerEnter and OnTriggerExit to an object whose collider came into
        /// or left a trigger.
        /// </summary>
        internal static void Simulate(float step)
        {
            foreach (Rigidbody body in PlayerLoop.All<Rigidbody>())
            {
                body.Step(step);
            }
            List<BoxCollider> boxes = new List<BoxCollider>(PlayerLoop.All<BoxCollider>());
            foreach (BoxCollider trigger in boxes)
            {
                foreach (BoxCollider other in boxes)
                {
                    if (!trigger.isTrigger || other.isTrigger || other.gameObject == trigger.gameObject)
                    {
                        continue;
                    }
                    bool inside = trigger.Overlaps(other);
                    if (inside && s_Inside.Add((trigger, other)))
                    {
                        PlayerLoop.SendAll(other.gameObject, "OnTriggerEnter", trigger);
                    }
                    else if (!inside && s_Inside.Remove((trigger, other)))
                    {
                        PlayerLoop.SendAll(other.gameObject, "OnTriggerExit", trigger);
                    }
                }
            }
        }
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
    }

    /// <summary>
    /// A body of unit mass, moved on the fixed step, without gravity.
    /// </summary>
    public class Rigidbody : Component
    {
        Vector3 m_Acceleration;
        Vector3 m_AngularAcceleration;

        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            m_Acceleration += force;
        }

        /// <summary>
        /// A torque in the body's own axes; the scripts give it as an acceleration.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            m_AngularAcceleration += transform.rotation * torque;
        }

        internal void Step(float step)
        {
            velocity += m_Acceleration * step;
            angularVelocity += m_AngularAcceleration * step;
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
            m_Acceleration = m_AngularAcceleration = Vector3.zero;
            transform.position += velocity * step;
            transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * step * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    /// <summary>
    /// An orthographic camera on a fixed screen of 1280 by 720 pixels.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public int pixelWidth
        {
            get { return 1280; }
        }

        public int pixelHeight
        {
            get { return 720; }
        }

        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in PlayerLoop.All<Camera>())
                {
                    if (camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / (2 * orthographicSize * aspect) + 0.5f, local.y / (2 * orthographicSize) + 0.5f, local.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 offset = new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, 0);
            return new Ray(transform.position + transform.rotation * offset, transform.forward);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(new Vector3(position.x / pixelWidth, position.y / pixelHeight, 0));
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public class NavMeshObstacle : Component
    {
    }

    /// <summary>
    /// A flat navmesh without obstacles.
    /// </summary>
    public static class NavMesh
    {
        /// <summary>
        /// The straight path: its corners are the start and the end.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }

        /// <summary>
        /// Every point is on the navmesh, so the sampled point is the point itself.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
