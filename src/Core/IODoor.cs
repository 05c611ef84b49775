/*
 * A static two-state tap object with States[0] as the closed look and States[1] as the open look.
 * A tap on the door itself, and not on one of its children, advances the state, and UpdateState
 * wraps it modulo two. The tap then plays the close or open clip for the new state.
 */
namespace Core
{
    using UnityEngine;
    using Core.Enitites;

    public class IODoor : IOSimpleTap
    {
        [HideInInspector]
        public GameObject Open;
        [HideInInspector]
        public GameObject Close;

        [SerializeField]
        AudioClip openClip;
        [SerializeField]
        AudioClip closeClip;

        public override void Init()
        {
            // isStatic is set before base.Init so the static release filter branch applies.
            isStatic = true;
            base.Init();

            if (States.Length == 2)
            {
                Close = States[0];
                Open = States[1];
            }
            else
            {
                Debug.LogError("Incorrect States");
            }
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            foreach (IObject child in children)
            {
                if (child.IsOverlapPoint(worldPos))
                    return false;
            }

            currentState++;
            UpdateState();

            if (currentState == 0 && closeClip)
            {
                PlaySound(closeClip, true);
            }
            else if (currentState == 1 && openClip)
            {
                PlaySound(openClip, true);
            }

            return true;
        }
    }
}
