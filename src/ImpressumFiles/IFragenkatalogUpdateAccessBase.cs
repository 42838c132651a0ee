/*
 * Contract for applying web service data: update with a typed object, insert an object, delete by
 * object id.
 */
namespace VKalkulator.ImpressumFiles
{
    public interface IFragenkatalogUpdateAccessBase
    {
        void UpdateFromWebService<T>(T obj);
        void InsertFromWebService(object obj);
        void DeleteFromWebService(string objId);
    }
}
