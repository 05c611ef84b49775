/*
 * Key item that turns 90 degrees while held and goes back upright when it lands in the key
 * handler. Init records the key's starting parent and local position so BringAtPosition can return
 * it there.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOKeys : IOSimple
    {
        private Vector3 origPos;
        private Transform origParent;
        public override void Init()
        {
            id = IDS.KEY;            
            onReleaseFilter.AddInteractors(3, 9, 5, 7, 101, IDS.HANDLER_KEY, IDS.DOOR);
            origParent = transform.parent;
            origPos = LocalPosition;
        }
        public override bool OnHandleInteractor(IEntity interactor)
        {
            if (base.OnHandleInteractor(interactor))
            {
                switch (interactor.id)
                {
                    case IDS.HANDLER_KEY:
                        // Landing in the key handler undoes the rotation that OnSelected applied.
                        transform.eulerAngles = new Vector3(0, 0, 0);
                        break;
                }
                return true;
            }
            return false;
        }
        protected override void OnSelected()
        {
            base.OnSelected();
            transform.eulerAngles = new Vector3(0, 0, 90);
        }

        public void BringAtPosition()
        {
            // Toggling the object off and on fires the disable and enable callbacks on its
            // components. The key is then reset upright at its recorded parent and place.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            transform.eulerAngles = new Vector3(0, 0, 0);
            transform.SetParent(origParent);
            LocalPosition = origPos;
        }
    }
}
