/*
 * Kind of web service change: New, Edit or Delete.
 */
namespace VKalkulator.WeitereApps
{
    public enum WebServiceChangeType
    {
        New,
        Edit,
        Delete
    }
}
