// Stand-in for UnityEngine.Collider2D (Unity can't be had here): a circle of `radius`, scaled with its object.
// The Player sends OnTriggerEnter2D / OnTriggerExit2D when two enabled colliders start or stop overlapping.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 distance = transform.position - other.transform.position;
            distance.z = 0f;
            float reach = radius * System.Math.Abs(transform.lossyScale.x) + other.radius * System.Math.Abs(other.transform.lossyScale.x);
            return distance.magnitude < reach;
        }
    }
}
