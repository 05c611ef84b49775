/*
 * Reuses IOCookies behaviour but gives the object its own id after base setup.
 */
namespace PoliceStation
{
    public class IOMedical_Eatable : IOCookies
    {
        public override void Init()
        {
            base.Init();
            id = IDS.MEDICAL_EATABLE;
        }
    }
}
