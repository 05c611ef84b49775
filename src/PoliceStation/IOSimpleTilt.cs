/*
 * IOSimple subclass that adds only a public angles setting, defaulting to 90.
 */
using Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOSimpleTilt : IOSimple
    {
        public int angles = 90;
    }
}
