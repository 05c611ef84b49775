/*
 * Photo item that destroys its game object when trashed and reports success.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOPhoto : IOSimple
    {
        public override bool OnTrashed()
        {
            Destroy(gameObject);
            return true;
        }
    }
}
