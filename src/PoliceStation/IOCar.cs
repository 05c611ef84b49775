/*
 * A tap starts the car only when the moving car's chair is occupied: it fires the animator's tap
 * trigger, plays the tap sound, tells the moving car to move and sets carMoving.
 */
namespace PoliceStation
{
    using UnityEngine;
    using BrivaRex;

    public class IOCar : IOOnTapAnimation
    {
        IOMovingCar movingCar;
		public bool carMoving;

		public override void Init()
        {
            base.Init();
            movingCar = GetComponentInChildren<IOMovingCar>();
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            if(!movingCar.IsChairOccupied(movingCar.chair))
            {
                return false;
            }

            Animator.SetTrigger("tap");
            PlaySound(tapSound, true);
            movingCar.CarMoving();
			carMoving = true;
            return true;
        }
    }
}
