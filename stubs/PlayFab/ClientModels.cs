// Stand-in for the PlayFab client SDK's request and result models: the members the scripts use.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithAndroidDeviceIDRequest { public string AndroidDevice, AndroidDeviceId, OS, TitleId; public bool? CreateAccount; }
    public class LoginResult { public string PlayFabId; public bool NewlyCreated; }
    public class GetCatalogItemsRequest { public string CatalogVersion; }
    public class GetCatalogItemsResult { public List<CatalogItem> Catalog; }
    public class CatalogItem { public string ItemId; public Dictionary<string, uint> VirtualCurrencyPrices; }
    public class GetUserDataRequest { public string PlayFabId; public List<string> Keys; }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
    public class UserDataRecord { public string Value; }
    public class UpdateUserDataRequest { public Dictionary<string, string> Data; }
    public class UpdateUserDataResult { }
    public class GetUserInventoryRequest { }
    public class GetUserInventoryResult { public List<ItemInstance> Inventory; public Dictionary<string, int> VirtualCurrency; }
    public class ItemInstance { public string ItemId; public int? RemainingUses; }
    public class GetAccountInfoRequest { public string PlayFabId; }
    public class GetAccountInfoResult { public UserAccountInfo AccountInfo; }
    public class UserAccountInfo { public UserTitleInfo TitleInfo; }
    public class UserTitleInfo { public string DisplayName; }
    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { }
    public class StartPurchaseRequest { public string CatalogVersion; public List<ItemPurchaseRequest> Items; }
    public class ItemPurchaseRequest { public string ItemId; public uint Quantity; }
    public class StartPurchaseResult { public string OrderId; public List<PaymentOption> PaymentOptions; }
    public class PaymentOption { public string ProviderName; }
    public class ConfirmPurchaseRequest { public string OrderId; }
    public class ConfirmPurchaseResult { }
    public class PurchaseItemRequest { public string ItemId, VirtualCurrency, CatalogVersion; public int Price; }
    public class PurchaseItemResult { }
    public class ExecuteCloudScriptRequest { public string FunctionName; public object FunctionParameter; public bool? GeneratePlayStreamEvent; }
    public class ExecuteCloudScriptResult { public object FunctionResult; }
    public class GetPlayerCombinedInfoRequest { public string PlayFabId; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class GetPlayerCombinedInfoRequestParams { public bool GetUserVirtualCurrency, GetUserData; }
    public class GetPlayerCombinedInfoResult { public GetPlayerCombinedInfoResultPayload InfoResultPayload; }
    public class GetPlayerCombinedInfoResultPayload { public Dictionary<string, int> UserVirtualCurrency; public Dictionary<string, UserDataRecord> UserData; }
    public class GetPlayerStatisticsRequest { public List<string> StatisticNames; }
    public class GetPlayerStatisticsResult { public List<StatisticValue> Statistics; }
    public class StatisticValue { public string StatisticName; public int Value; }
    public class GetLeaderboardRequest { public string StatisticName; public int StartPosition; public int? MaxResultsCount; }
    public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }
    public class PlayerLeaderboardEntry { public string DisplayName, PlayFabId; public int StatValue; }
}
