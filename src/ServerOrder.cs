/*
 * Declares two server order values: General as 0x00 and Adv as 0x80.
 */
namespace MeterReading
{
    public enum ServerOrder
    {
        General = 0x00,
        Adv = 0x80,
    }
}
