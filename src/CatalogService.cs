/*
 * Fetches the game catalog from PlayFab for the catalog version set in Config and turns its raw
 * entries into the game's typed catalog objects. GetCatalog and GetCatalogItem each send the same
 * catalog request and settle an RSG promise from the callback, so results arrive only
 * asynchronously, and any exception thrown during conversion becomes a rejection. Conversion runs
 * from CatalogFromPlayFabCatalog into CatalogItemFromPlayFabCatalogItem. That method parses
 * ItemClass into an ItemType and passes tagged types to helpers that read enum values from fixed
 * tag positions.
 */
using System.Collections.Generic;
using System;
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using System.Linq;
using CatalogItemClientModel = PlayFab.ClientModels.CatalogItem;

public static class CatalogService {
	private const string CATALOG_ERROR_MESSAGE = "There's been and error loading the game catalog!";
	private const string CATALOG_ITEM_ERROR_MESSAGE = "There's been and error loading this game catalog item!";

	public static Promise<Catalog> GetCatalog() {
		var promise = new Promise<Catalog>();
		var request = new GetCatalogItemsRequest() {
			CatalogVersion = SingletonScriptableObject<Config>.Instance.catalogVersion
		};

		PlayFabClientAPI.GetCatalogItems(request, result => {
			try {
				var catalog = CatalogFromPlayFabCatalog(result.Catalog);
				// A catalog that converts without throwing but reports IsEmpty is still rejected
				// with the generic catalog message.
				if (catalog != null && !catalog.IsEmpty) {
					promise.Resolve(catalog);
				} else {
					promise.Reject(new Exception(CATALOG_ERROR_MESSAGE));
				}
			}
			catch (Exception e) {
				promise.Reject(e);
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);

		return promise;
	}

	public static Promise<CatalogItem> GetCatalogItem(string id) {
		var promise = new Promise<CatalogItem>();
		var request = new GetCatalogItemsRequest() {
			CatalogVersion = SingletonScriptableObject<Config>.Instance.catalogVersion
		};

		// The whole catalog is downloaded and searched locally by ItemId; FirstOrDefault yields
		// null when nothing matches, which rejects with the item message.
		PlayFabClientAPI.GetCatalogItems(request, result => {
			try {
				var catalogItem = result.Catalog.FirstOrDefault(item => item.ItemId == id);
				if (catalogItem != null) {
					promise.Resolve(CatalogItemFromPlayFabCatalogItem(catalogItem));
				} else {
					promise.Reject(new Exception(CATALOG_ITEM_ERROR_MESSAGE));
				}
			}
			catch (Exception e) {
				promise.Reject(e);
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);

		return promise;
	}

	public static Catalog CatalogFromPlayFabCatalog(List<CatalogItemClientModel> catalogItems) {
		var catalog = new Catalog();

		catalogItems.ForEach(catalogItem => {
			// Entries with no ItemClass are skipped. Entries whose type has no case below, such as
			// None, are converted and then dropped.
			if (!string.IsNullOrEmpty(catalogItem.ItemClass)) {
				var item = CatalogItemFromPlayFabCatalogItem(catalogItem);

				// Each cast relies on CatalogItemFromPlayFabCatalogItem building the matching
				// subclass for that type, so both switches must change together or an
				// InvalidCastException rejects the whole catalog.
				switch (item.type) {
					case ItemType.Vehicle:
						catalog.vehicles.Add((CatalogVehicle)item);
						break;
					case ItemType.Prize:
						catalog.prizes.Add((CatalogPrize)item);
						break;
					case ItemType.IAPItem:
						catalog.iapItems.Add((CatalogIAPItem)item);
						break;
					case ItemType.Accessory:
						catalog.accessories.Add((CatalogAccessory)item);
						break;
					case ItemType.Skin:
						catalog.skins.Add((CatalogSkin)item);
						break;
				}
			}
		});

		return catalog;
	}

	public static CatalogItem CatalogItemFromPlayFabCatalogItem(CatalogItemClientModel catalogItem) {
		// This Enum.Parse overload is case-sensitive and throws ArgumentException for a class name
		// that is not an ItemType member, which fails the calling promise.
		var type = string.IsNullOrEmpty(catalogItem.ItemClass) ? ItemType.None : (ItemType)Enum.Parse(typeof(ItemType), catalogItem.ItemClass);

		CatalogItem item;
		switch (type) {
			case ItemType.IAPItem:
				item = new CatalogIAPItem(type, catalogItem.ItemId, catalogItem.DisplayName, catalogItem.Description, GetPrizeBundledCoins(catalogItem));
				break;
			case ItemType.Prize:
				item = new CatalogPrize(type, catalogItem.ItemId, catalogItem.DisplayName, catalogItem.Description, GetPrizeBundledCoins(catalogItem));
				break;
			case ItemType.Accessory:
				item = CatalogAccessoryFromPlayFabCatalogItem(catalogItem);
				break;
			case ItemType.Skin:
				item = CatalogSkinFromPlayFabCatalogItem(catalogItem);
				break;
			case ItemType.Vehicle:
				item = CatalogVehicleFromPlayFabCatalogItem(catalogItem);
				break;
			default:
				item = new CatalogItem(type, catalogItem.ItemId, catalogItem.DisplayName, catalogItem.Description);
				break;
		}

		// Only the CO price is read. A price list without CO gives a price of 0, and a missing
		// list leaves price as the constructor set it.
		if (catalogItem.VirtualCurrencyPrices != null) {
			item.price = GetItemPrice(catalogItem);
		}

		return item;
	}

	/// <summary>
	/// Tags are positional: vehicle, position, theme, then accessory type. Fewer than four tags
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	static CatalogAccessory CatalogAccessoryFromPlayFabCatalogItem(CatalogItemClientModel catalogItem) {
		var vehicleID = (VehicleID)Enum.Parse(typeof(VehicleID), catalogItem.Tags[0]);
		var position = (AccessoryPosition)Enum.Parse(typeof(AccessoryPosition), catalogItem.Tags[1]);
		var theme = (AccessoryTheme)Enum.Parse(typeof(AccessoryTheme), catalogItem.Tags[2]);
		var accessoryType = (AccessoryType)Enum.Parse(typeof(AccessoryType), catalogItem.Tags[3]);

		var isWeapon = false;
		// Only an exact fifth tag "IsWeapon" marks a weapon; a missing fifth tag or any other
		// spelling leaves false.
		if (catalogItem.Tags.Count >= 5 && catalogItem.Tags[4] == "IsWeapon") {
			isWeapon = true;
		}

		return new CatalogAccessory(ItemType.Accessory, catalogItem.ItemId, catalogItem.DisplayName, catalogItem.Description, vehicleID, position, theme, accessoryType, isWeapon);
	}

	static CatalogSkin CatalogSkinFromPlayFabCatalogItem(CatalogItemClientModel catalogItem) {
		// Skins read the vehicle from Tags[0] and the skin from Tags[1], in that order.
		var vehicleID = (VehicleID)Enum.Parse(typeof(VehicleID), catalogItem.Tags[0]);
		var skinID = (SkinID)Enum.Parse(typeof(SkinID), catalogItem.Tags[1]);

		return new CatalogSkin(ItemType.Skin, catalogItem.ItemId, catalogItem.DisplayName, catalogItem.Description, vehicleID, skinID);
	}

	static CatalogVehicle CatalogVehicleFromPlayFabCatalogItem(CatalogItemClientModel catalogItem) {
		var vehicleClass = (VehicleClass)Enum.Parse(typeof(VehicleClass), catalogItem.Tags[0]);

		return new CatalogVehicle(ItemType.Vehicle, catalogItem.ItemId, catalogItem.DisplayName, catalogItem.Description, vehicleClass);
	}

	static int GetPrizeBundledCoins(CatalogItemClientModel catalogItem) {
		uint coins;
		// Expects the item to carry a Bundle. TryGetValue leaves coins at 0 when there is no CO
		// entry, so a bundle holding 500 CO gives 500 and one without CO gives 0.
		catalogItem.Bundle.BundledVirtualCurrencies.TryGetValue(CurrencyCode.CO.ToString(), out coins);

		return (int)coins;
	}

	static Currency GetItemPrice(CatalogItemClientModel catalogItem) {
		uint price;
		catalogItem.VirtualCurrencyPrices.TryGetValue(CurrencyCode.CO.ToString(), out price);

		// As with coins, the uint-to-int cast wraps amounts above int.MaxValue to negatives under
		// default unchecked arithmetic.
		return new Currency(CurrencyCode.CO, (int)price);
	}
}
