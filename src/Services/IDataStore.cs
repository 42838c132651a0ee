/*
 * Generic async store contract: add, update and delete items with a success flag, fetch one item
 * by integer id, or fetch all items, optionally forcing a refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VKalkulator.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(T item);
        Task<T> GetItemAsync(int id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
