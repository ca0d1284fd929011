/*
 * Limits the player's rigidbody speed on each physics step while the player is alive, and handles
 * spike events. A spike event stops motion into the spike, pushes the body away, and flags that
 * side for a cooldown.
 */
using System.Constants.Enums;
using System.Managers;
using System.Events;
using UnityEngine;

namespace System
{

    [RequireComponent(typeof(Rigidbody))]
    public class CharacterController2D : MonoBehaviour
    {
        /// <summary>
        /// Each side setter starts a timer of coolDown seconds that then clears the flag. Setting a
        /// flag twice queues two timers, and the first clears it. With 0.5 s, setting Top at 0 and
        /// again at 0.3 leaves Top false from 0.5, not from 0.8.
        /// </summary>
        public class CollisionCoolingDown {
            float coolDown;
            bool top, right, bottom, left;
            public CollisionCoolingDown(float collisionCoolDown) {
                coolDown = collisionCoolDown;
                top = right = bottom = left = false;
            }

            public bool Top {
                get { return top; }
                set { 
                    top = value;
                    global::System.Managers.TaskManager.TaskManager.WaitFor(coolDown).Then(() => {
                        top = false;
                    });
                }
            }

            public bool Right {
                get { return right; }
                set { 
                    right = value;
                    global::System.Managers.TaskManager.TaskManager.WaitFor(coolDown).Then(() => {
                        right = false;
                    });
                }
            }

            public bool Bottom {
                get { return bottom; }
                set { 
                    bottom = value;
                    global::System.Managers.TaskManager.TaskManager.WaitFor(coolDown).Then(() => {
                        bottom = false;
                    });
                }
            }

            public bool Left {
                get { return left; }
                set { 
                    left = value;
                    global::System.Managers.TaskManager.TaskManager.WaitFor(coolDown).Then(() => {
                        left = false;
                    });
                }
            }

            /// <summary>
            /// True while any side is flagged.
            /// </summary>
            public bool IsCoolingDown {
                get {
                    return top || right || bottom || left;
                }
            }
        }
        public CollisionCoolingDown collisionCoolingDown;

        [SerializeField] float collisionCoolDownTime = 0.5f;
        [SerializeField] float spikesBouncyForce     = 1000f;
        [SerializeField] float maxVelocity     = 100f;

        /// <summary>
        /// NonSerialized keeps Unity from saving it. Awake assigns it.
        /// </summary>
        [HideInInspector]
        [NonSerialized]
        public Rigidbody Rigidbody;
        Player player;

        void Awake()
        {
            player            = GetComponent<Player>();
            collisionCoolingDown        = new CollisionCoolingDown(collisionCoolDownTime);
            Rigidbody         = GetComponent<Rigidbody>();
            // Paired with the removal in OnDestroy, so the handler does not stay registered on a
            // destroyed object.
            EventsManager.Listener<OnPlayerCollideWithSpike>(AddOrRemove.Add, OnPlayerCollideWithSpike);
        }

        void OnDestroy()
        {
            EventsManager.Listener<OnPlayerCollideWithSpike>(AddOrRemove.Remove, OnPlayerCollideWithSpike);
        }

          void FixedUpdate() {
            if (player.Dead)
              return;
            var currentVelocity = Rigidbody.velocity;
            // Caps only positive components, and the two-argument constructor sets z to 0. For
            // example, (150, -200, 5) becomes (100, -200, 0).
            Rigidbody.velocity = new Vector3(Mathf.Min(maxVelocity, currentVelocity.x), Mathf.Min(maxVelocity, currentVelocity.y));
          }

          void OnPlayerCollideWithSpike(OnPlayerCollideWithSpike e)
          {

            // Skips events with no contacts, and skips exit events, which have neither Entering
            // nor CollisionStay set.
            Func<bool> noContactNoSpikesCollision = () => e.Collision.contacts.Length==0 || (!e.Entering && !e.CollisionStay);

            if (noContactNoSpikesCollision()) return;
            Vector3 collisionForceDirection = Vector3.zero;
            var contactPoint = e.Collision.contacts[0].point;
            // Zeroes velocity only when it points into the spike's side. On Top, y = 3 becomes 0
            // but y = -3 is kept, and either way z becomes 0.
            switch(e.Side) {
              case Side.Top:
                if (Rigidbody.velocity.y > 0)
                  Rigidbody.velocity = new Vector3(Rigidbody.velocity.x, 0);
                collisionCoolingDown.Top      = true;
                collisionForceDirection = Vector3.down;
                break;
              case Side.Right:
                if (Rigidbody.velocity.x > 0)
                  Rigidbody.velocity = new Vector3(0, Rigidbody.velocity.y);
                collisionCoolingDown.Right = true;
                collisionForceDirection = Vector3.left;
                break;
              case Side.Bottom:
                if (Rigidbody.velocity.y < 0)
                  Rigidbody.velocity = new Vector3(Rigidbody.velocity.x, 0);
                collisionCoolingDown.Bottom   = true;
                collisionForceDirection = Vector3.up;
                break;
              case Side.Left:
                if (Rigidbody.velocity.x < 0)
                  Rigidbody.velocity = new Vector3(0, Rigidbody.velocity.y);
                collisionCoolingDown.Left     = true;
                collisionForceDirection = Vector3.right;
                break;
            }
            // VelocityChange ignores mass. A Bottom hit adds 1000 to y, and the next FixedUpdate
            // caps y back to 100.
            if (collisionForceDirection!=Vector3.zero) {
              if (Rigidbody.velocity.sqrMagnitude<maxVelocity*maxVelocity)
                Rigidbody.AddForceAtPosition(collisionForceDirection * spikesBouncyForce, contactPoint, ForceMode.VelocityChange);
            }
          }

        /// <summary>
        /// Sets velocity directly, and the Vector2 converts with z = 0.
        /// </summary>
        public void Move(Vector2 velocity)
        {
            Rigidbody.velocity = velocity;
        }
    }
}
