// Stand-in for Unity's physics queries and camera: bodies and colliders as plain state, raycasts
// against axis-aligned boxes, and an orthographic camera. No simulation: the host sends the
// trigger and collision messages.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public class Collider : Behaviour { }

    // A box of this size round the object's position, along the world axes.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.camera;

        // An orthographic view along the camera's forward axis, orthographicSize high above and below.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var offset = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
            return new Ray(transform.position + transform.TransformDirection(offset), transform.TransformDirection(Vector3.forward));
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        // The nearest enabled box on an active object; a box round the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            direction = direction.normalized;
            foreach (var g in GameObject.scene.Where(g => g.activeInHierarchy))
                foreach (var box in g.components.OfType<BoxCollider>().Where(b => b.enabled))
                {
                    float near = float.NegativeInfinity, far = float.PositiveInfinity;
                    for (int i = 0; i < 3; i++)
                    {
                        float low = g.transform.position[i] - box.size[i] / 2, high = low + box.size[i];
                        if (direction[i] == 0)
                        {
                            if (origin[i] < low || origin[i] > high) far = -1;
                            continue;
                        }
                        float a = (low - origin[i]) / direction[i], b = (high - origin[i]) / direction[i];
                        near = MathF.Max(near, MathF.Min(a, b));
                        far = MathF.Min(far, MathF.Max(a, b));
                    }
                    if (near >= 0 && near <= far && near <= hitInfo.distance) hitInfo = new RaycastHit { collider = box, distance = near };
                }
            return hitInfo.collider != null;
        }
    }
}
