/*
 * Car body that carries up to two seated passengers in its child chairs "IOChair" and "IOChair2".
 * OnHandleInteractee seats objects with id 100 in the first free chair. SetCurrentState swaps the
 * open and closed door visuals, unfreezing passengers when the door opens and freezing them when
 * it closes. CarMoving freezes the passengers, disables their hand colliders, releases whatever
 * they hold, and sets the moving flag one second later. IUpdate reads the parent IOCar's carMoving
 * every frame and ends the trip once the car is back at its starting position, restoring the
 * passengers.
 */
using Core.Enitites;
using Core.Enitites.Character;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PoliceStation
{
    public class IOMovingCar : IOSimple
    {
        public GameObject open;
        public GameObject close;
        public GameObject currentState;
        public AudioClip doorOpen;
        public AudioClip doorClose;
        
        /// <summary>
        /// Init looks both chairs up by child name, which overwrites any value set in the
        /// Inspector.
        /// </summary>
        [HideInInspector]
        public IOChair chair;
        [HideInInspector]
        public IOChair chair2;

        /// <summary>
        /// Starting position recorded in Init; IUpdate treats a return to this point as the end of
        /// a trip.
        /// </summary>
        Vector3 origPos;

        /// <summary>
        /// Kept in step by OnChildAttached and OnChildRemoved.
        /// </summary>
        public List<IObject> children = new List<IObject>();

        IOCar car;
        /// <summary>
        /// Set only after the one-second delay in SetMovingOn, so IUpdate does not end the trip
        /// while the car is still at origPos.
        /// </summary>
        bool moving = false;

        public override void Init()
        {
            base.Init();
            id = IDS.MOVING_CAR;

            origPos = Position;

            car = GetComponentInParent<IOCar>();

            chair = transform.Find("IOChair").GetComponent<IOChair>();
            chair2 = transform.Find("IOChair2").GetComponent<IOChair>();
        }
        public override void IUpdate()
        {
            // Unity's Vector3 == allows only a tiny tolerance, so the car must come back
            // essentially exactly to origPos. Clearing both flags here makes this branch run once
            // per trip.
            if (Position == origPos && car.carMoving && moving)
            {
                Debug.Log("car stopped");
                car.carMoving = false;
                moving = false;
                IOCharacter io = IsChairOccupied(chair);
                if (io)
                {
                    io.SetStatic(false);
                    // The first two IEHand components get their colliders back, undoing what
                    // CarMoving disabled.
                    IEHand[] hands = io.GetComponentsInChildren<IEHand>();
                    hands[0].MainCollider.enabled = true;
                    hands[1].MainCollider.enabled = true;
                }

                io = IsChairOccupied(chair2);
                if (io)
                {
                    io.SetStatic(false);
                    IEHand[] hands = io.GetComponentsInChildren<IEHand>();
                    hands[0].MainCollider.enabled = true;
                    hands[1].MainCollider.enabled = true;
                }
            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Only objects with id 100 can be seated; everything else is refused.
            if (interactee.id != 100)
            {
                return false;
            }

            // The first chair fills first; when both chairs are taken the object is refused and
            // stays where it is.
            if(!IsChairOccupied(chair))
            {
                interactee.SetParent(chair, null);
                return true;
            }
            else if(!IsChairOccupied(chair2))
            {
                interactee.SetParent(chair2, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always returns null, so a press on the car body never returns an object to drag.
        /// </summary>
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            return null;
        }

        /// <summary>
        /// Callers pass open or close. Any other object is handled like close: it plays the close
        /// sound and freezes the passengers.
        /// </summary>
        public void SetCurrentState(GameObject state)
        {
            currentState.gameObject.SetActive(false);
            currentState = state;
            currentState.gameObject.SetActive(true);


            if (currentState == open)
            {
                PlaySound(doorOpen, true);
                IOCharacter passenger = IsChairOccupied(chair);
                if (passenger)
                {
                    passenger.SetStatic(false);
                }
                passenger = IsChairOccupied(chair2);
                if (passenger)
                {
                    passenger.SetStatic(false);
                }
            }
            else
            {
                PlaySound(doorClose, true);
                IOCharacter passenger = IsChairOccupied(chair);
                if (passenger)
                {
                    passenger.SetStatic(true);
                }
                passenger = IsChairOccupied(chair2);
                if (passenger)
                {
                    passenger.SetStatic(true);
                }
            }
        }

        public override void OnChildAttached(IEntity child)
        {
            children.Add(child as IObject);
        }

        public override void OnChildRemoved(IEntity child)
        {
            children.Remove(child as IObject);
        }

        /// <summary>
        /// Returns the first IOCharacter on a direct child of the chair, or null when there is none
        /// or the chair is missing; callers test the result as a condition.
        /// </summary>
        public IOCharacter IsChairOccupied(IOChair chair)
        {
            IOCharacter io = null;
            if (chair)
            {
                foreach (Transform item in chair.transform)
                {
                    if ((io = item.GetComponent<IOCharacter>()))
                    {
                        return io;
                    }
                }
            }
            return io;
        }

        /// <summary>
        /// Starts a trip. Each seated passenger is frozen, and the colliders on their first two
        /// hands are disabled. Any object found under either hand is unparented and put through its
        /// OnReleased handling, so it no longer follows the hand.
        /// </summary>
        public void CarMoving()
        {
            IOCharacter io = IsChairOccupied(chair);
            if (io)
            {
                io.SetStatic(true);
                IEHand[] hands = io.GetComponentsInChildren<IEHand>();
                hands[0].MainCollider.enabled = false;
                IObject ioh = hands[0].GetComponentInChildren<IObject>();
                if (ioh)
                {
                    ioh.SetParent(null, null);
                    ioh.OnReleased();
                }
                hands[1].MainCollider.enabled = false;

                ioh = hands[1].GetComponentInChildren<IObject>();
                if (ioh)
                {
                    ioh.SetParent(null, null);
                    ioh.OnReleased();
                }
            }            
            io = IsChairOccupied(chair2);
            if (io)
            {
                io.SetStatic(true);
                IEHand[] hands = io.GetComponentsInChildren<IEHand>();
                hands[0].MainCollider.enabled = false;
                IObject ioh = hands[0].GetComponentInChildren<IObject>();
                if (ioh)
                {
                    ioh.SetParent(null, null);
                    ioh.OnReleased();
                }
                hands[1].MainCollider.enabled = false;
                ioh = hands[1].GetComponentInChildren<IObject>();
                if (ioh)
                {
                    ioh.SetParent(null, null);
                    ioh.OnReleased();
                }
            }
            
            StartCoroutine(SetMovingOn());
        }

        IEnumerator SetMovingOn()
        {
            yield return new WaitForSeconds(1f);
            moving = true;
        }
    }
}
