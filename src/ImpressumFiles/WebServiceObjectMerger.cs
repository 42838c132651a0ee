using System.Linq;
using System.Reflection;

namespace VKalkulator.ImpressumFiles
{
    public class WebServiceObjectMerger : IWebServiceObjectMerger
    {
        /// <summary>
        /// Copies the properties marked [UpdatedByWebService]; all others keep their database
        /// values.
        /// </summary>
        public void UpdateDbObjectFromWsObject<type>(type dbObject, type wsObject)
        {
            foreach (var property in typeof(type).GetRuntimeProperties().Where(p => p.GetCustomAttribute<UpdatedByWebServiceAttribute>() != null))
            {
                property.SetValue(dbObject, property.GetValue(wsObject));
            }
        }
    }
}
