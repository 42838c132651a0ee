/*
 * Contract for transaction control (begin, commit, or run an action inside a transaction) and for
 * closing the database connection.
 */
using System;
namespace VKalkulator.WeitereApps
{
    public interface IDatabaseAccess
    {
        void BeginTransaction();
        void CommitTransaction();
        void RunInTransaction(Action action);
        void CloseDbConnection();
    }
}
