/*
 * Keeps MItem records in an in-memory list behind IDataStore<MItem>. Each async method finishes at
 * once, with its result wrapped by Task.FromResult. Items are matched by Id, and nothing outlives
 * the object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VKalkulator.Models;

namespace VKalkulator.Services
{
    // Mock data used to get started (not real data)
    public class MMockDataStore : IDataStore<MItem>
    {
        List<MItem> mitems;

        public MMockDataStore()
        {
            mitems = new List<MItem>();
            var mockItems = new List<MItem>
            {
            };

            foreach (var mitem in mockItems)
            {
                mitems.Add(mitem);
            }
        }

        public async Task<bool> AddItemAsync(MItem mitem)
        {
            mitems.Add(mitem);

            return await Task.FromResult(true);
        }

        public async Task<bool> UpdateItemAsync(MItem mitem)
        {
            var _mitem = mitems.Where((MItem arg) => arg.Id == mitem.Id).FirstOrDefault();
            // If no item has that Id, Remove gets null and leaves the list unchanged. An update of
            // an unknown Id then acts like an add, and the item always ends up last.
            mitems.Remove(_mitem);
            mitems.Add(mitem);

            return await Task.FromResult(true);
        }

        public async Task<bool> DeleteItemAsync(MItem mitem)
        {
            var _item = mitems.Where((MItem arg) => arg.Id == mitem.Id).FirstOrDefault();
            mitems.Remove(_item);

            return await Task.FromResult(true);
        }

        public async Task<MItem> GetItemAsync(int id)
        {
            return await Task.FromResult(mitems.FirstOrDefault(s => s.Id == id));
        }

        public async Task<IEnumerable<MItem>> GetItemsAsync(bool forceRefresh = false)
        {
            // Returns the live list, not a copy, so later adds and removes show through;
            // forceRefresh is ignored.
            return await Task.FromResult(mitems);
        }
    }
}
