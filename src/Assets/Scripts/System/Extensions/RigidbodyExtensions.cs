/*
 * Replace one velocity axis while keeping the other two. Each builds a new Vector3, because
 * velocity is a struct property whose parts can't be set in place, and returns the rigidbody so
 * calls chain, as in rb.SetXVelocity(5).SetYVelocity(0).
 */
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    public static class RigidbodyExtensions
    {
        public static Rigidbody SetXVelocity(this Rigidbody rigidbody, float x)
        {
            Vector3 newVel = new Vector3(x,rigidbody.velocity.y,rigidbody.velocity.z);
            rigidbody.velocity = newVel;
            return rigidbody;
        }
        
        public static Rigidbody SetYVelocity(this Rigidbody rigidbody, float y)
        {
            Vector3 newVel = new Vector3(rigidbody.velocity.x,y,rigidbody.velocity.z);
            rigidbody.velocity = newVel;
            return rigidbody;
        }
        
        public static Rigidbody SetZVelocity(this Rigidbody rigidbody, float z)
        {
            Vector3 newVel = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y,z);
            rigidbody.velocity = newVel;
            return rigidbody;
        }
    }
}
