// Stand-in for Unity's physics (UnityEngine), kept plain: axis-aligned boxes, rays, trigger entry,
// and vehicles that roll along their forward under their wheels' torques.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public RigidbodyInterpolation interpolation;
        public Vector3 centerOfMass;
        public float mass = 1;
        public bool isKinematic;
        internal float speed;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Corner(float side)
        {
            Vector3 scale = transform.localScale;
            // Boxes stay axis-aligned and ignore the transform's rotation, unlike a Unity
            // BoxCollider, which turns with its object; raycasts and trigger overlaps are both
            // built on these corners.
            return transform.position + center + new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * (side / 2);
        }
    }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque;
        public float rpm { get; internal set; }
        // Unity ties a wheel to its body through the hierarchy; here the host ties it.
        public Rigidbody attachedRigidbody;
    }

    public struct WheelHit { }
    public class Collision { }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

        // The nearest box along the ray within the distance, passing over a box that holds the start.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Boxes())
            {
                Vector3 min = box.Corner(-1), max = box.Corner(1);
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] >= min[i] && origin[i] <= max[i];
                    if (d[i] == 0) { if (origin[i] < min[i] || origin[i] > max[i]) far = -1; continue; }
                    float a = (min[i] - origin[i]) / d[i], b = (max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (!inside && near <= far && near <= distance) { distance = near; hitInfo.collider = box; }
            }
            return hitInfo.collider != null;
        }

        static List<BoxCollider> Boxes()
        {
            return Player.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.enabled).ToList();
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aMin = a.Corner(-1), aMax = a.Corner(1), bMin = b.Corner(-1), bMax = b.Corner(1);
            for (int i = 0; i < 3; i++) if (aMax[i] < bMin[i] || bMax[i] < aMin[i]) return false;
            return true;
        }

        internal static void Simulate(float deltaTime)
        {
            // Bodies move only through their wheels here, with no gravity, forces or collision
            // response acting on them, unlike Unity's physics.
            foreach (Rigidbody body in Player.objects.Where(o => o.activeSelf).Select(o => o.rigidbody).Where(b => b != null).ToList())
            {
                Drive(body, deltaTime);
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<BoxCollider> boxes = Boxes();
            foreach (BoxCollider body in boxes.Where(b => b.rigidbody != null))
            {
                // Only a box with a rigidbody overlapping a trigger box raises a message here, and
                // only OnTriggerEnter, while Unity also sends OnTriggerStay and OnTriggerExit.
                foreach (BoxCollider trigger in boxes.Where(b => b.isTrigger && b != body && Overlap(body, b)))
                {
                    now.Add((body, trigger));
                    if (touching.Contains((body, trigger))) continue;
                    foreach (Component script in body.gameObject.components.ToList()) Player.Send(script, "OnTriggerEnter", trigger);
                    foreach (Component script in trigger.gameObject.components.ToList()) Player.Send(script, "OnTriggerEnter", body);
                }
            }
            touching = now;
        }

        // Motor torque speeds the body up along its forward, brake torque brings it toward rest,
        // and it turns by the wheels' mean steer angle for each unit it moves.
        static void Drive(Rigidbody body, float deltaTime)
        {
            const float radius = 0.5f;
            List<WheelCollider> wheels = Player.objects.Select(o => o.GetComponent<WheelCollider>()).Where(w => w != null && w.attachedRigidbody == body).ToList();
            if (body.isKinematic || wheels.Count == 0) body.speed = 0;
            else
            {
                body.speed += wheels.Sum(w => w.motorTorque) / radius / body.mass * deltaTime;
                float stop = wheels.Sum(w => w.brakeTorque) / radius / body.mass * deltaTime;
                body.speed = body.speed > 0 ? Math.Max(0, body.speed - stop) : Math.Min(0, body.speed + stop);
                Transform t = body.transform;
                t.Rotate(0, wheels.Average(w => w.steerAngle) * body.speed * deltaTime, 0);
                t.position += t.forward * (body.speed * deltaTime);
            }
            foreach (WheelCollider wheel in wheels) wheel.rpm = body.speed * 60 / (2 * MathF.PI * radius);
        }
    }
}
