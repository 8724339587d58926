/*
 * Wraps PlayFab virtual-currency calls in RSG promises: reading one balance from the player's
 * inventory, adding to or subtracting from a balance, and turning a code-to-amount dictionary into
 * Currency values. Each async method settles its promise only from the PlayFab callback.
 */
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;

public static class CurrencyService {
    public static Promise<Currency> GetCurrency(CurrencyCode currencyCode)
    {
        Promise<Currency> promise = new Promise<Currency>();
        var request = new GetUserInventoryRequest();
		
		PlayFabClientAPI.GetUserInventory(request, result => {
			try {
                // The indexer throws KeyNotFoundException when the player has no balance for this
                // code, and that becomes a rejection.
                Currency currency = new Currency(currencyCode, result.VirtualCurrency[currencyCode.ToString()]);
                promise.Resolve(currency);
			} catch (Exception e) {
				promise.Reject(e);
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);
		
		return promise;
    }
	
	public static Promise<Currency> SubstractCurrency(CurrencyCode currencyCode, int amount)
	{
		Promise<Currency> promise = new Promise<Currency>();
        var request = new SubtractUserVirtualCurrencyRequest {
			VirtualCurrency = currencyCode.ToString(),
			Amount = amount
		};
		
		PlayFabClientAPI.SubtractUserVirtualCurrency(request, result => {
            // Resolves with the server's new balance, not the amount sent, and parses the returned
            // code name back into a CurrencyCode.
            promise.Resolve(new Currency((CurrencyCode)Enum.Parse(typeof(CurrencyCode), result.VirtualCurrency), result.Balance));
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);

		return promise;
	}

	public static Promise<Currency> AddCurrency(CurrencyCode currencyCode, int amount)
    {
        Promise<Currency> promise = new Promise<Currency>();
        var request = new AddUserVirtualCurrencyRequest {
			VirtualCurrency = currencyCode.ToString(),
			Amount = amount
		};

		PlayFabClientAPI.AddUserVirtualCurrency(request, 
		result => {
            promise.Resolve(new Currency((CurrencyCode)Enum.Parse(typeof(CurrencyCode), result.VirtualCurrency), result.Balance));
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);

		return promise;
	}

    public static List<Currency> CurrenciesFromPlayFabCurrencies(Dictionary<string, int> playFabCurrencies)
    {
        List<Currency> currencies = new List<Currency>();

        foreach (KeyValuePair<string, int> playFabCurrency in playFabCurrencies) {
            // Every key must name a CurrencyCode member or Enum.Parse throws; the list order
            // follows dictionary enumeration.
            currencies.Add(new Currency((CurrencyCode) Enum.Parse(typeof(CurrencyCode), playFabCurrency.Key), playFabCurrency.Value));
        }

        return currencies;
    }
}
