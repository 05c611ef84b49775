/*
 * Static two-state object with id 7 that flips between its open and closed children on tap and
 * accepts id 8 objects released onto it. Objects attached as children are tracked, so a tap that
 * lands on one of them does not toggle the state. SetCurrentState picks its sound from the state
 * being left: leaving close plays openSound, and leaving anything else plays closeSound.
 */
using Core.Enitites;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PoliceStation
{
    public class IOSimpleTap : IOSimple
    {
        public GameObject open;
        public GameObject close;
        public GameObject currentState;
        public AudioClip openSound;
        public AudioClip closeSound;

        public List<IObject> children = new List<IObject>();

        public override void Init()
        {
            base.Init();
            id = 7;
            isStatic = true;
            onReleaseFilter.AddInteractors(8);

            try
            {
                open = transform.Find("open").gameObject;
                close = transform.Find("close").gameObject;
             } catch(Exception e)
            {
                print(e.Data);
                open = transform.Find("on").gameObject;
                close = transform.Find("off").gameObject;
            }

            // Because currentState starts as open, this call plays closeSound once at startup and
            // leaves only close visible.
            currentState = open;
            SetCurrentState(close);
        }

        /// <summary>
        /// Always returns null, so a press never returns this object for dragging.
        /// </summary>
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            return null;
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            // For example, a tap on an attached object that overlaps this one returns false and
            // the open/close state stays unchanged.
            foreach (var item in children)
            {
                if(item.IsOverlapPoint(worldPos))
                {
                    return false;
                }
            }

            SetCurrentState(currentState == open ? close : open);
            return true; 
        }

        public void SetCurrentState(GameObject state)
        {
            if (currentState == close)
            {
                PlaySound(openSound, true);
            }
            else
            {
                PlaySound(closeSound, true);
            }
            currentState.gameObject.SetActive(false);
            currentState = state;
            currentState.gameObject.SetActive(true);
        }

        public override void OnChildAttached(IEntity child)
        {
            children.Add(child as IObject);
        }

        public override void OnChildRemoved(IEntity child)
        {
            children.Remove(child as IObject);
        }
    }
}
