/*
 * Supplies the inherited tap sound by loading the "pc on and off" clip from Resources.
 */
using UnityEngine;

namespace PoliceStation
{
    public class IOPC : IOSpriteChange
    {
        private AudioClip lightTap;

        public override AudioClip LoadTapSound()
        {
            // Loads again on every call; Resources.Load gives null when no clip matches this path.
            lightTap = Resources.Load<AudioClip>("Audio/pc on and off");
            return lightTap;
        }
    }
}
