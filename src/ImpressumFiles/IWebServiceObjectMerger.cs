/*
 * Contract for updating a database object from a web service object of the same type.
 */
namespace VKalkulator.ImpressumFiles
{
    public interface IWebServiceObjectMerger
    {
        void UpdateDbObjectFromWsObject<type>(type dbObject, type wsObject);
    }
}
