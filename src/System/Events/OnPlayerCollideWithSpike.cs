using System.Constants.Enums;
using Assets.Scripts.System.Events.Bases.Collision;

namespace System.Events
{
    public class OnPlayerCollideWithSpike : CollisionEventBase
    {
        public Side Side;
        public bool Entering;
        public bool CollisionStay;

        public OnPlayerCollideWithSpike(UnityEngine.Collision collision, Side side)
        {
            Collision = collision;
            Side = side;
        }
    }
}
