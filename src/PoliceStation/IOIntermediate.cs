/*
 * Draggable two-state object toggled by tapping. Init looks for an "open"/"close" child pair and
 * falls back to "on"/"off" when that lookup throws, then shows the closed child. Each tap plays a
 * light tap sound and swaps which child is visible.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOIntermediate : IOSimple
    {
        GameObject open;
        GameObject close;
        GameObject currentState;
        AudioClip tapSound;

        public override void Init()
        {
            id = IDS.MIDBREADTH;
            onReleaseFilter.AddInteractors(3, 9, 5, 7, IDS.MIDSURFACE, 101);            

            try
            {
                open = transform.Find("open").gameObject;
                close = transform.Find("close").gameObject;
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Data);
                open = transform.Find("on").gameObject;
                close = transform.Find("off").gameObject;
            }

            // Seeding currentState with open makes the next call hide open before showing close,
            // so exactly one child is active after Init.
            currentState = open;
            SetCurrentState(close);
            tapSound = Resources.Load<AudioClip>("Audio/light tap");
        }

        public void SetCurrentState(GameObject state)
        {
            currentState.gameObject.SetActive(false);
            currentState = state;
            currentState.gameObject.SetActive(true);
        }
        public override bool OnTap(Vector2 worldPos, int pointerId)
        {            
            PlaySound(tapSound, true);
            SetCurrentState(currentState == open ? close : open);            
            return true;
        }
    }
}
