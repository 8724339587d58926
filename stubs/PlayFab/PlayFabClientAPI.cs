// Stand-in for the PlayFab client API: a local backend with the title's seed and one player record per custom id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// Only ErrorMessage is filled here; the SDK's PlayFabError also carries the error code and
    /// HTTP status.
    /// </summary>
    public class PlayFabError
    {
        public string ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        class Title
        {
            public Dictionary<string, List<CatalogItem>> Catalogs { get; set; }
            public Dictionary<string, string> TitleData { get; set; }
            public Dictionary<string, int> VirtualCurrency { get; set; }
        }

        class PlayerRecord
        {
            public List<ItemInstance> Inventory = new List<ItemInstance>();
            public Dictionary<string, int> VirtualCurrency { get; set; }
            public Dictionary<string, string> Data = new Dictionary<string, string>();
        }

        static Title title;
        static string customId;

        /// <summary>
        /// Catalogs, title data and starting currencies come from PlayFab/TitleData.json beside the
        /// program, read once per run; the SDK fetches them from the title on the PlayFab service.
        /// </summary>
        static Title Seed
        {
            get { return title ?? (title = JsonConvert.DeserializeObject<Title>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayFab", "TitleData.json")))); }
        }

        /// <summary>
        /// Every player record lives in one JSON file on this device; the SDK keeps player data on
        /// the PlayFab service.
        /// </summary>
        static string PlayersPath
        {
            get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayFabPlayers.json"); }
        }

        static Dictionary<string, PlayerRecord> LoadPlayers()
        {
            return File.Exists(PlayersPath) ? JsonConvert.DeserializeObject<Dictionary<string, PlayerRecord>>(File.ReadAllText(PlayersPath)) : new Dictionary<string, PlayerRecord>();
        }

        static void SavePlayers(Dictionary<string, PlayerRecord> players)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PlayersPath));
            File.WriteAllText(PlayersPath, JsonConvert.SerializeObject(players));
        }

        const string NOT_LOGGED_IN = "Must be logged in to call this method";

        static void Fail(Action<PlayFabError> onError, string message)
        {
            onError?.Invoke(new PlayFabError { ErrorMessage = message });
        }

        static bool LoggedIn(Action<PlayFabError> onError)
        {
            if (customId == null) Fail(onError, NOT_LOGGED_IN);
            return customId != null;
        }

        class Refusal : Exception
        {
            public Refusal(string message) : base(message) { }
        }

        // Runs work on the logged-in player's record, saves it, then answers; a Refusal answers through onError.
        static void Call<T>(Action<T> onResult, Action<PlayFabError> onError, Func<PlayerRecord, T> work)
        {
            var players = LoadPlayers();
            PlayerRecord player;
            T result;
            try
            {
                if (customId == null || !players.TryGetValue(customId, out player))
                {
                    throw new Refusal(NOT_LOGGED_IN);
                }
                result = work(player);
            }
            catch (Refusal refusal)
            {
                Fail(onError, refusal.Message);
                return;
            }
            SavePlayers(players);
            onResult(result);
        }

        /// <summary>
        /// A null version picks the first catalog in the seed file; the SDK uses the title's
        /// primary catalog.
        /// </summary>
        static List<CatalogItem> GetCatalog(string catalogVersion)
        {
            List<CatalogItem> catalog;
            Seed.Catalogs.TryGetValue(catalogVersion ?? Seed.Catalogs.Keys.First(), out catalog);
            return catalog;
        }

        public static void ForgetAllCredentials()
        {
            customId = null;
        }

        /// <summary>
        /// Calls in this class answer before they return; the SDK's calls are asynchronous and run
        /// their callbacks on a later frame.
        /// </summary>
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> onResult, Action<PlayFabError> onError)
        {
            var players = LoadPlayers();
            if (!players.ContainsKey(request.CustomId))
            {
                if (request.CreateAccount != true)
                {
                    Fail(onError, "User not found");
                    return;
                }
                players[request.CustomId] = new PlayerRecord { VirtualCurrency = new Dictionary<string, int>(Seed.VirtualCurrency) };
                SavePlayers(players);
            }
            customId = request.CustomId;
            onResult(new LoginResult());
        }

        /// <summary>
        /// For an unknown catalog version neither callback runs here; the SDK answers a call
        /// through one of its two callbacks.
        /// </summary>
        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> onResult, Action<PlayFabError> onError)
        {
            var catalog = GetCatalog(request.CatalogVersion);
            if (LoggedIn(onError) && catalog != null)
            {
                onResult(new GetCatalogItemsResult { Catalog = catalog });
            }
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> onResult, Action<PlayFabError> onError)
        {
            if (LoggedIn(onError))
            {
                onResult(new GetTitleDataResult { Data = Seed.TitleData.Where(pair => request.Keys == null || request.Keys.Contains(pair.Key)).ToDictionary(pair => pair.Key, pair => pair.Value) });
            }
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> onResult, Action<PlayFabError> onError)
        {
            Call(onResult, onError, player => new GetUserInventoryResult { Inventory = player.Inventory, VirtualCurrency = player.VirtualCurrency });
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> onResult, Action<PlayFabError> onError)
        {
            Call(onResult, onError, player => ModifyCurrency(player, request.VirtualCurrency, request.Amount));
        }

        public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> onResult, Action<PlayFabError> onError)
        {
            Call(onResult, onError, player => ModifyCurrency(player, request.VirtualCurrency, -request.Amount));
        }

        static ModifyUserVirtualCurrencyResult ModifyCurrency(PlayerRecord player, string currency, int amount)
        {
            if (currency == null || !player.VirtualCurrency.ContainsKey(currency))
            {
                throw new Refusal("Unknown virtual currency " + currency);
            }
            if (player.VirtualCurrency[currency] + amount < 0)
            {
                throw new Refusal("Insufficient funds in " + currency);
            }
            player.VirtualCurrency[currency] += amount;
            return new ModifyUserVirtualCurrencyResult { VirtualCurrency = currency, Balance = player.VirtualCurrency[currency] };
        }

        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> onResult, Action<PlayFabError> onError)
        {
            Call(onResult, onError, player =>
            {
                var catalog = GetCatalog(request.CatalogVersion);
                var item = catalog == null ? null : catalog.FirstOrDefault(catalogItem => catalogItem.ItemId == request.ItemId);
                uint price;
                int balance;
                if (item == null)
                {
                    throw new Refusal("Item " + request.ItemId + " not found in catalog " + request.CatalogVersion);
                }
                if (request.VirtualCurrency == null || item.VirtualCurrencyPrices == null || !item.VirtualCurrencyPrices.TryGetValue(request.VirtualCurrency, out price))
                {
                    throw new Refusal("Item " + request.ItemId + " is not for sale in " + request.VirtualCurrency);
                }
                if (price != request.Price)
                {
                    throw new Refusal("Wrong price for " + request.ItemId + ": " + price + " " + request.VirtualCurrency);
                }
                if (!player.VirtualCurrency.TryGetValue(request.VirtualCurrency, out balance) || balance < price)
                {
                    throw new Refusal("Insufficient funds: " + request.ItemId + " costs " + price + " " + request.VirtualCurrency);
                }
                player.VirtualCurrency[request.VirtualCurrency] = balance - (int)price;
                if (item.Bundle != null)
                {
                    foreach (var coins in item.Bundle.BundledVirtualCurrencies)
                    {
                        player.VirtualCurrency[coins.Key] = (player.VirtualCurrency.TryGetValue(coins.Key, out balance) ? balance : 0) + (int)coins.Value;
                    }
                }
                var instance = new ItemInstance
                {
                    ItemId = item.ItemId,
                    ItemInstanceId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant(),
                    ItemClass = item.ItemClass,
                    DisplayName = item.DisplayName,
                    RemainingUses = item.Consumable == null ? null : (int?)item.Consumable.UsageCount
                };
                player.Inventory.Add(instance);
                return new PurchaseItemResult { Items = new List<ItemInstance> { instance } };
            });
        }

        public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> onResult, Action<PlayFabError> onError)
        {
            Call(onResult, onError, player =>
            {
                var instance = player.Inventory.FirstOrDefault(item => item.ItemInstanceId == request.ItemInstanceId);
                if (instance == null || !instance.RemainingUses.HasValue)
                {
                    throw new Refusal("Item instance " + request.ItemInstanceId + " not found or not consumable");
                }
                if (instance.RemainingUses < request.ConsumeCount)
                {
                    throw new Refusal("Item instance " + request.ItemInstanceId + " has " + instance.RemainingUses + " uses left");
                }
                instance.RemainingUses -= request.ConsumeCount;
                if (instance.RemainingUses == 0)
                {
                    player.Inventory.Remove(instance);
                }
                return new ConsumeItemResult();
            });
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> onResult, Action<PlayFabError> onError)
        {
            Call(onResult, onError, player =>
            {
                foreach (var pair in request.Data)
                {
                    player.Data[pair.Key] = pair.Value;
                }
                return new UpdateUserDataResult();
            });
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> onResult, Action<PlayFabError> onError)
        {
            Call(onResult, onError, player => new GetUserDataResult { Data = UserData(player) });
        }

        static Dictionary<string, UserDataRecord> UserData(PlayerRecord player)
        {
            return player.Data.ToDictionary(pair => pair.Key, pair => new UserDataRecord { Value = pair.Value });
        }

        public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> onResult, Action<PlayFabError> onError)
        {
            var info = request.InfoRequestParameters;
            Call(onResult, onError, player => new GetPlayerCombinedInfoResult
            {
                InfoResultPayload = new GetPlayerCombinedInfoResultPayload
                {
                    UserData = info.GetUserData ? UserData(player) : null,
                    UserInventory = info.GetUserInventory ? player.Inventory : null,
                    UserVirtualCurrency = info.GetUserVirtualCurrency ? player.VirtualCurrency : null
                }
            });
        }
    }
}
