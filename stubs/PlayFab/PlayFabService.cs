// Stand-in for the PlayFab title on the service's side: catalogue, currencies, players by device,
// and store orders. Its public members are the host's hooks, for the example and the tests only.
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabService
    {
        public class Account
        {
            public string PlayFabId, DisplayName;
            public Dictionary<string, string> Data = new Dictionary<string, string>(), ReadOnlyData = new Dictionary<string, string>();
            public Dictionary<string, int> Currency, Statistics = new Dictionary<string, int>();
            public List<ItemInstance> Inventory = new List<ItemInstance>();
        }

        /// <summary>A store order: unpaid until a test marks it paid.</summary>
        public class Order
        {
            public Account Buyer;
            public List<ItemPurchaseRequest> Items;
            public bool Paid;
        }

        internal static Dictionary<string, (int price, int uses)> catalog = new Dictionary<string, (int, int)>();
        internal static Dictionary<string, Account> players = new Dictionary<string, Account>();
        internal static Account current;
        internal static int orderCount;
        public static Dictionary<string, int> StartingCurrency = new Dictionary<string, int>();
        public static Dictionary<string, Order> Orders = new Dictionary<string, Order>();
        /// <summary>Client calls that fail as if the network were down.</summary>
        public static HashSet<string> Unreachable = new HashSet<string>();

        public static void AddItem(string itemId, int price, int uses) => catalog[itemId] = (price, uses);

        /// <summary>The player of a device, made with the starting currencies when new.</summary>
        public static Account Player(string deviceId)
        {
            if (!players.TryGetValue(deviceId, out Account p))
                players[deviceId] = p = new Account { PlayFabId = (0xA000 + players.Count).ToString("X"), Currency = new Dictionary<string, int>(StartingCurrency) };
            return p;
        }

        public static void Reset()
        {
            catalog.Clear(); players.Clear(); StartingCurrency.Clear(); Orders.Clear(); Unreachable.Clear();
            current = null;
            orderCount = 0;
        }

        internal static Account ById(string id) =>
            players.Values.FirstOrDefault(p => p.PlayFabId == id) ?? throw new PlayFabException("AccountNotFound", "No player " + id);

        internal static (int price, int uses) Item(string id) =>
            catalog.TryGetValue(id ?? "", out var item) ? item : throw new PlayFabException("ItemNotFound", "No catalogue item " + id);

        internal static void Grant(Account p, string itemId, int count)
        {
            ItemInstance owned = p.Inventory.FirstOrDefault(i => i.ItemId == itemId);
            if (owned == null) p.Inventory.Add(owned = new ItemInstance { ItemId = itemId, RemainingUses = 0 });
            owned.RemainingUses += Item(itemId).uses * count;
        }
    }
}
