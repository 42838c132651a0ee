/*
 * Device types with explicit integer codes: Alle is -1 and the individual devices run from 0 to 8.
 */
namespace VKalkulator.WeitereApps
{
    public enum WebServiceDeviceType
    {
        Alle = -1,
        IPhone = 0,
        Android = 1,
        WIN8 = 2,
        Amazon = 3,
        WIN8Phone = 4,
        Blackberry = 5,
        Kindle = 6,
        Mac = 7,
        Web = 8
    }
}
