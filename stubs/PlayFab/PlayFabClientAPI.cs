// Stand-in for the PlayFab client SDK: each call is answered on a later frame by PlayFabService,
// the in-process stand-in for the PlayFab title.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;

namespace PlayFab.Json
{
    public class JsonObject : Dictionary<string, object> { }
}

namespace PlayFab
{
    public static class PlayFabSettings { public static string TitleId; }

    public class PlayFabError { public string Error, ErrorMessage; }

    class PlayFabException : Exception
    {
        public string Code;
        public PlayFabException(string code, string message) : base(message) { Code = code; }
    }

    public static class PlayFabClientAPI
    {
        static PlayFabService.Account Me => PlayFabService.current;

        /// <summary>Every call but the login fails before a login, and an unreachable call always.</summary>
        static void Answer<T>(Func<T> work, Action<T> ok, Action<PlayFabError> fail, bool login = true, [CallerMemberName] string call = null)
        {
            T result = default;
            PlayFabError error = null;
            try
            {
                if (PlayFabService.Unreachable.Contains(call))
                    throw new PlayFabException("ServiceUnavailable", "Could not reach the service");
                // This error reaches the error callback on a later frame, whereas the SDK throws a
                // PlayFabException to the caller at once when no player is logged in.
                if (login && Me == null) throw new PlayFabException("NotLoggedIn", "You must log in before calling this method");
                result = work();
            }
            catch (PlayFabException e) { error = new PlayFabError { Error = e.Code, ErrorMessage = e.Message }; }
            Host.Later(() => { if (error != null) fail?.Invoke(error); else ok?.Invoke(result); });
        }

        static Dictionary<string, UserDataRecord> Records(Dictionary<string, string> data, List<string> keys) =>
            data.Where(d => keys == null || keys.Contains(d.Key)).ToDictionary(d => d.Key, d => new UserDataRecord { Value = d.Value });

        /// <summary>
        /// This stub ignores the request's TitleId, OS and AndroidDevice and never checks
        /// PlayFabSettings.TitleId, unlike the SDK, which throws when no title id is set.
        /// </summary>
        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> ok, Action<PlayFabError> fail) => Answer(() =>
        {
            bool known = PlayFabService.players.ContainsKey(request.AndroidDeviceId);
            if (!known && request.CreateAccount != true) throw new PlayFabException("AccountNotFound", "No account for this device");
            PlayFabService.current = PlayFabService.Player(request.AndroidDeviceId);
            return new LoginResult { PlayFabId = PlayFabService.current.PlayFabId, NewlyCreated = !known };
        }, ok, fail, false);

        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> ok, Action<PlayFabError> fail) => Answer(() =>
            new GetCatalogItemsResult
            {
                Catalog = PlayFabService.catalog.Select(i => new CatalogItem
                {
                    ItemId = i.Key,
                    VirtualCurrencyPrices = new Dictionary<string, uint> { { "VC", (uint)i.Value.price } }
                }).ToList()
            }, ok, fail);

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> ok, Action<PlayFabError> fail) => Answer(() =>
            new GetUserInventoryResult
            {
                Inventory = Me.Inventory.Select(i => new ItemInstance { ItemId = i.ItemId, RemainingUses = i.RemainingUses }).ToList(),
                VirtualCurrency = new Dictionary<string, int>(Me.Currency)
            }, ok, fail);

        /// <summary>
        /// Another player's data comes back whole, with every key, whereas the service gives other
        /// players only the keys marked public.
        /// </summary>
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> ok, Action<PlayFabError> fail) => Answer(() =>
            new GetUserDataResult { Data = Records(PlayFabService.ById(request.PlayFabId ?? Me.PlayFabId).Data, request.Keys) }, ok, fail);

        public static void GetUserReadOnlyData(GetUserDataRequest request, Action<GetUserDataResult> ok, Action<PlayFabError> fail) => Answer(() =>
            new GetUserDataResult { Data = Records(PlayFabService.ById(request.PlayFabId ?? Me.PlayFabId).ReadOnlyData, request.Keys) }, ok, fail);

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> ok, Action<PlayFabError> fail) => Answer(() =>
        {
            foreach (var d in request.Data) Me.Data[d.Key] = d.Value;
            return new UpdateUserDataResult();
        }, ok, fail);

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> ok, Action<PlayFabError> fail) => Answer(() =>
            new GetAccountInfoResult
            {
                AccountInfo = new UserAccountInfo { TitleInfo = new UserTitleInfo { DisplayName = PlayFabService.ById(request.PlayFabId ?? Me.PlayFabId).DisplayName } }
            }, ok, fail);

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> ok, Action<PlayFabError> fail) => Answer(() =>
        {
            string name = request.DisplayName ?? "";
            // Only the length is checked here, unlike the service, which also refuses a name that
            // another player of the title already has.
            if ((name.Length < 3 || name.Length > 25))
                throw new PlayFabException("InvalidParams", "The display name must be 3 to 25 characters long");
            Me.DisplayName = name;
            return new UpdateUserTitleDisplayNameResult();
        }, ok, fail);

        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> ok, Action<PlayFabError> fail) => Answer(() =>
        {
            var item = PlayFabService.Item(request.ItemId);
            if (request.Price != item.price)
                throw new PlayFabException("WrongPrice", "The price does not match the catalogue");
            if (!Me.Currency.TryGetValue(request.VirtualCurrency, out int money) || money < item.price)
                throw new PlayFabException("InsufficientFunds", "Not enough " + request.VirtualCurrency);
            Me.Currency[request.VirtualCurrency] = money - item.price;
            PlayFabService.Grant(Me, request.ItemId, 1);
            return new PurchaseItemResult();
        }, ok, fail);

        public static void StartPurchase(StartPurchaseRequest request, Action<StartPurchaseResult> ok, Action<PlayFabError> fail) => Answer(() =>
        {
            foreach (var i in request.Items) PlayFabService.Item(i.ItemId);
            string id = "order-" + ++PlayFabService.orderCount;
            PlayFabService.Orders[id] = new PlayFabService.Order { Buyer = Me, Items = request.Items };
            return new StartPurchaseResult { OrderId = id, PaymentOptions = new List<PaymentOption> { new PaymentOption { ProviderName = "Store" } } };
        }, ok, fail);

        public static void ConfirmPurchase(ConfirmPurchaseRequest request, Action<ConfirmPurchaseResult> ok, Action<PlayFabError> fail) => Answer(() =>
        {
            if (!PlayFabService.Orders.TryGetValue(request.OrderId ?? "", out var order) || order.Buyer != Me)
                throw new PlayFabException("InvalidOrder", "No such order");
            if (!order.Paid)
                throw new PlayFabException("PurchaseNotPaid", "The store has not taken the payment for this order");
            PlayFabService.Orders.Remove(request.OrderId);
            foreach (var i in order.Items) PlayFabService.Grant(Me, i.ItemId, (int)i.Quantity);
            return new ConfirmPurchaseResult();
        }, ok, fail);

        public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> ok, Action<PlayFabError> fail) => Answer(() =>
        {
            var p = PlayFabService.ById(request.PlayFabId ?? Me.PlayFabId);
            var ask = request.InfoRequestParameters;
            return new GetPlayerCombinedInfoResult
            {
                InfoResultPayload = new GetPlayerCombinedInfoResultPayload
                {
                    UserVirtualCurrency = ask.GetUserVirtualCurrency ? new Dictionary<string, int>(p.Currency) : null,
                    UserData = ask.GetUserData ? Records(p.Data, null) : null
                }
            };
        }, ok, fail);

        /// <summary>The title's cloud script. prok_block raises a part type's level for TP: lvl*40 for
        /// wheels, guns and hover, lvl*10 for the other types, as the upgrade list prices them.</summary>
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> ok, Action<PlayFabError> fail) => Answer(() =>
        {
            if (request.FunctionName != "prok_block")
                throw new PlayFabException("CloudScriptNotFound", "No cloud script function " + request.FunctionName);
            object Arg(string name) => request.FunctionParameter.GetType().GetProperty(name)?.GetValue(request.FunctionParameter);
            string type = (string)Arg("Type_block"), currency = (string)Arg("valut");
            int lvl = Convert.ToInt32(Arg("lvl"));
            int cost = lvl * (new[] { "WheelR", "Wheel", "Guns", "Hover" }.Contains(type) ? 40 : 10);
            Me.Currency.TryGetValue(currency, out int balance);
            bool enough = balance >= cost;
            if (enough)
            {
                Me.Currency[currency] = balance -= cost;
                Me.Data[type] = lvl.ToString();
            }
            return new ExecuteCloudScriptResult
            {
                FunctionResult = new JsonObject { { "messageValue", enough ? lvl : lvl - 1 }, { "messageValue1", enough ? "ok" : "not enough " + currency }, { "Balance", balance } }
            };
        }, ok, fail);

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> ok, Action<PlayFabError> fail) => Answer(() =>
            new GetPlayerStatisticsResult
            {
                Statistics = Me.Statistics.Where(s => request.StatisticNames == null || request.StatisticNames.Contains(s.Key))
                    .Select(s => new StatisticValue { StatisticName = s.Key, Value = s.Value }).ToList()
            }, ok, fail);

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> ok, Action<PlayFabError> fail) => Answer(() =>
            new GetLeaderboardResult
            {
                Leaderboard = PlayFabService.players.Values
                    .Where(p => p.Statistics.ContainsKey(request.StatisticName))
                    .OrderByDescending(p => p.Statistics[request.StatisticName])
                    .Skip(request.StartPosition).Take(request.MaxResultsCount ?? 10)
                    .Select(p => new PlayerLeaderboardEntry { DisplayName = p.DisplayName, PlayFabId = p.PlayFabId, StatValue = p.Statistics[request.StatisticName] }).ToList()
            }, ok, fail);
    }
}
