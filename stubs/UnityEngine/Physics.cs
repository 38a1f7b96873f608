// Stand-in for Unity's physics ray casts. There is no geometry: a ray from the pointer hits what lies
// under the pointer, the object the host tapped (Input.pointerTarget), if it has an enabled collider,
// is active and is on a layer the mask lets through.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            GameObject target = Input.pointerTarget;
            if (target == null || !target.activeInHierarchy || (layerMask & (1 << target.layer)) == 0) return false;
            Collider collider = target.GetComponent<Collider>();
            if (collider == null || !collider.enabled) return false;
            hitInfo.collider = collider;
            return true;
        }
    }
}
