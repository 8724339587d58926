/*
 * Loads, consumes and purchases player inventory items through PlayFab and converts PlayFab item
 * instances into the game's Item objects. GetInventory and PurchaseItem both go through
 * ItemFromPlayFabItem, and each call settles an RSG promise from its callback, with conversion
 * exceptions turned into rejections.
 */
using System.Collections.Generic;
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using System;

public static class InventoryService {
    private const string INVENTORY_ERROR_MESSAGE = "There's been and error loading the player's inventory!";
    private const string CONSUME_ITEM_ERROR_MESSAGE = "There's been and error consuming this catalog item!";
    private const string PURCHASE_ITEM_ERROR_MESSAGE = "There's been and error purchasing this catalog item!";

    public static Promise<Inventory> GetInventory() {
        Promise<Inventory> promise = new Promise<Inventory>();
		var request = new GetUserInventoryRequest();

		PlayFabClientAPI.GetUserInventory(request, result => {
			try {
                Inventory inventory = InventoryFromPlayFabInventory(result.Inventory);
				promise.Resolve(inventory);
			} catch(Exception e) {
				promise.Reject(e);
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);
		
		return promise;
	}

    /// <summary>
    /// Uses up count uses of one item instance, 1 by default. A null result is rejected with the
    /// consume message.
    /// </summary>
    public static Promise ConsumeItem(string instanceID, int count = 1) {
        Promise promise = new Promise();
		var request = new ConsumeItemRequest {
            ItemInstanceId = instanceID,
            ConsumeCount = count
		};

		PlayFabClientAPI.ConsumeItem(request, result => {
			if (result != null) {
				promise.Resolve();
			} else {
                promise.Reject(new Exception(CONSUME_ITEM_ERROR_MESSAGE));
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);
		
		return promise;
	}

    public static Promise<Item> PurchaseItem(string itemID, CurrencyCode currencyCode, int prize) {
        Promise<Item> promise = new Promise<Item>();
        // The catalog version comes from Config, the same value CatalogService reads, and prize is
        // sent as the expected price in the given currency.
        var request = new PurchaseItemRequest {
			ItemId = itemID,
			Price = prize,
			VirtualCurrency = currencyCode.ToString(),
			CatalogVersion = SingletonScriptableObject<Config>.Instance.catalogVersion
		};

		PlayFabClientAPI.PurchaseItem(request, result => {
            try {
                // Only the first granted item is returned; an empty Items list throws and rejects
                // the promise.
                Item item = ItemFromPlayFabItem(result.Items[0]);
                promise.Resolve(item);
            } catch (Exception e) {
                promise.Reject(e);
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);
		
		return promise;
	}

    public static Inventory InventoryFromPlayFabInventory(List<ItemInstance> playFabInventory) {
        Inventory inventory = new Inventory();

        foreach (ItemInstance playFabItem in playFabInventory) {
            // Instances without an ItemClass are skipped, and only Vehicle, Prize and Accessory
            // items are kept, so skins and other types never reach the Inventory.
            if (!string.IsNullOrEmpty(playFabItem.ItemClass)) {
                Item item = ItemFromPlayFabItem(playFabItem);
			
                switch (item.type) {
                    case ItemType.Vehicle:
                        inventory.vehicles.Add(item);
                        break;
                    case ItemType.Prize:
                        inventory.prizes.Add(item);
                        break;
                    case ItemType.Accessory:
                        inventory.accessories.Add(item);
                        break;
                }
            }
        }

		return inventory;
	}
	
    public static Item ItemFromPlayFabItem(ItemInstance playFabItem) {
        ItemType type = string.IsNullOrEmpty(playFabItem.ItemClass) ? ItemType.None : (ItemType)Enum.Parse(typeof(ItemType), playFabItem.ItemClass);

        // An instance with no RemainingUses counts as 1; one with 3 remaining uses gets count 3.
        int count = playFabItem.RemainingUses.HasValue ? playFabItem.RemainingUses.Value : 1;

        return new Item(playFabItem.ItemId, playFabItem.ItemInstanceId, type, playFabItem.DisplayName, count);
    }
}
