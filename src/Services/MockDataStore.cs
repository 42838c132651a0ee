/*
 * In-memory IDataStore<Item> backed by one list; every method finishes synchronously and wraps its
 * result in Task.FromResult, so data lasts only while the object lives.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VKalkulator.Models;

namespace VKalkulator.Services
{
    // Mock data used to get started (not real data)
    public class MockDataStore : IDataStore<Item>
    {
        List<Item> items;

        public MockDataStore()
        {
            items = new List<Item>();
            var mockItems = new List<Item>
            {
            };

            foreach (var item in mockItems)
            {
                items.Add(item);
            }
        }

        public async Task<bool> AddItemAsync(Item item)
        {
            items.Add(item);

            return await Task.FromResult(true);
        }

        public async Task<bool> UpdateItemAsync(Item item)
        {
            // Update removes the first entry with the same Id and appends the new one, so the item
            // moves to the end of the list.
            var _item = items.Where((Item arg) => arg.Id == item.Id).FirstOrDefault();
            items.Remove(_item);
            items.Add(item);

            return await Task.FromResult(true);
        }

        public async Task<bool> DeleteItemAsync(Item item)
        {
            // Unlike the lookup in UpdateItemAsync, this picks the last entry with that Id; when
            // none matches, Remove(null) changes nothing and true is still returned.
            var _item = items.Where((Item arg) => arg.Id == item.Id).LastOrDefault();
            items.Remove(_item);

            return await Task.FromResult(true);
        }

        public async Task<Item> GetItemAsync(int id)
        {
            return await Task.FromResult(items.FirstOrDefault(s => s.Id == id));
        }

        public async Task<IEnumerable<Item>> GetItemsAsync(bool forceRefresh = false)
        {
            // The caller gets the list itself, so later changes stay visible through the returned
            // enumerable.
            return await Task.FromResult(items);
        }
    }
}
