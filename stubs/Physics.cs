// Stands in for the engine's cameras and physics: a perspective camera's ray through a screen
// point, and rays cast against the box colliders of the running level.
using System;
using System.Linq;

namespace UnityEngine {
    public struct Ray {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public class Camera : Component {
        public float fieldOfView = 60;

        /// <summary>The first camera of the running level.</summary>
        public static Camera main => GameObject.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        public Ray ScreenPointToRay(Vector3 position) {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
            Vector3 look = new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height,
                (2 * position.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * look.normalized);
        }
    }

    /// <summary>A box of size around its object's position, turned with the object.</summary>
    public class Collider : Component {
        /// <summary>
        /// Every Collider has a size here. In Unity, only BoxCollider has one.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class RaycastHit {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics {
        /// <summary>
        /// A ray that starts inside a box hits it at distance 0 here. Unity's raycast does not
        /// detect a collider that contains the ray's origin.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
            hitInfo = null;
            direction = direction.normalized;
            foreach (Collider box in GameObject.scene.SelectMany(g => g.components).OfType<Collider>()) {
                Quaternion inverse = Quaternion.Inverse(box.transform.rotation);
                Vector3 o = inverse * (origin - box.transform.position), d = inverse * direction;
                float[] start = { o.x, o.y, o.z }, step = { d.x, d.y, d.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3; axis++) {
                    if (step[axis] == 0) {
                        if (Math.Abs(start[axis]) > half[axis]) far = -1;
                        continue;
                    }
                    float t1 = (-half[axis] - start[axis]) / step[axis], t2 = (half[axis] - start[axis]) / step[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && (hitInfo == null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = box, point = origin + direction * near, distance = near };
            }
            return hitInfo != null;
        }
    }
}
