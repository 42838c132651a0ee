/*
 * Contract for an async check of external storage permission that reports whether it is granted.
 */
using System.Threading.Tasks;
namespace VKalkulator.WeitereApps
{
    public interface IPermissionHandler
    {   
        Task<bool> CheckExternalStoragePermissionAsync();
    }
}
