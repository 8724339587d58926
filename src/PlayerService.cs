/*
 * Loads user data, inventory and virtual currency in one combined PlayFab request and assembles
 * them into a Player through the converters of PlayerDataService, InventoryService and
 * CurrencyService. Any conversion exception rejects the promise.
 */
using System;
using RSG;
using PlayFab;
using PlayFab.ClientModels;

public static class PlayerService {
	public static Promise<Player> GetPlayer() {
		Promise<Player> promise = new Promise<Player>();
		var infoParams = new GetPlayerCombinedInfoRequestParams() {
			GetUserData = true,
			GetUserInventory = true,
			GetUserVirtualCurrency = true
		};
		var request = new GetPlayerCombinedInfoRequest(){
			InfoRequestParameters = infoParams
		};

		PlayFabClientAPI.GetPlayerCombinedInfo(request, result => {
			try {
                Player player = new Player();
                player.playerData = PlayerDataService.PlayerDataFromPlayFabPlayerData(result.InfoResultPayload.UserData);
                player.inventory = InventoryService.InventoryFromPlayFabInventory(result.InfoResultPayload.UserInventory);
                // Coins are the first currency in the list; with no currencies this index throws
                // and rejects.
                player.coins = CurrencyService.CurrenciesFromPlayFabCurrencies(result.InfoResultPayload.UserVirtualCurrency)[0];
				promise.Resolve(player);
			} catch (Exception e) {
				promise.Reject(e);
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);
		
		return promise;
	}
}
