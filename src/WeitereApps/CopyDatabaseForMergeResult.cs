/*
 * Outcome of a database copy: success, failure, or a missing expansion file.
 */
namespace VKalkulator.WeitereApps
{
    public enum CopyDatabaseForMergeResult
    {
        Success,
        Failed,
        ExpansionFileMissing
    }
}
