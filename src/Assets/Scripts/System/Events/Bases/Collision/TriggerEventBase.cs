/*
 * Abstract GameEventBase subclass that only adds a public Collider field, OtherCollider.
 */
using UnityEngine;

namespace Assets.Scripts.System.Events.Bases.Collision {
    public abstract class TriggerEventBase : GameEventBase {
        public Collider OtherCollider;
    }
}
