/*
 * Contract for showing a message to the user as a long or short alert.
 */
namespace VKalkulator
{
    public interface IMessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);

    }
}
