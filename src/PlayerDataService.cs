/*
 * Reads and writes the player's saved data as PlayFab user data under five fixed keys, which
 * PlayerDataToPlayFabPlayerData and PlayerDataFromPlayFabPlayerData must keep identical. Flags are
 * stored as bool strings and nested data as Unity JSON. Reads fill a fresh PlayerData and leave
 * any missing key at its default.
 */
using System;
using System.Collections.Generic;
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public static class PlayerDataService {
	private const string GET_PLAYER_DATA_ERROR_MESSAGE = "There's been and error getting player's data!";
	private const string SET_PLAYER_DATA_ERROR_MESSAGE = "There's been and error setting player's data!";
	
	public static Promise<PlayerData> GetPlayerData() {
		Promise<PlayerData> promise = new Promise<PlayerData>();
		var request = new GetUserDataRequest();

		PlayFabClientAPI.GetUserData(request, result => {
			// Having no stored keys at all rejects instead of resolving default data.
			if (result != null && result.Data.Count > 0) {
                PlayerData playerData = PlayerDataFromPlayFabPlayerData(result.Data);
				promise.Resolve(playerData);
			} else {
				promise.Reject(new Exception(GET_PLAYER_DATA_ERROR_MESSAGE));
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);
		
		return promise;
	}
	
	public static Promise SetPlayerData(PlayerData playerData) {
		Promise promise = new Promise();
		// Every save writes all five keys and replaces their stored values with the current state.
		var request = new UpdateUserDataRequest {
			Data = PlayerDataToPlayFabPlayerData(playerData)
		};

		PlayFabClientAPI.UpdateUserData(request, result => {
			if (result != null) {
				promise.Resolve();
			} else {
				promise.Reject(new Exception(SET_PLAYER_DATA_ERROR_MESSAGE));
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);
		
		return promise;
	}
	
	public static Dictionary<string, string> PlayerDataToPlayFabPlayerData(PlayerData playerData) {
		var data = new Dictionary<string, string>();

		// bool.ToString gives "True" or "False", which Convert.ToBoolean reads back; any other
		// stored text throws FormatException.
		data.Add("HasAcceptedPrivacy", playerData.hasAcceptedPrivacy.ToString());
		data.Add("NoAds", playerData.noAds.ToString());
		data.Add("AnalyticsData", JsonUtility.ToJson(playerData.analyticsData));
		data.Add("SettingsData", JsonUtility.ToJson(playerData.settingsData));
		data.Add("CustomizationData", JsonUtility.ToJson(playerData.customizationData));

		return data;
	}
	
	public static PlayerData PlayerDataFromPlayFabPlayerData(Dictionary<string, UserDataRecord> resultData) {
		var playerData = new PlayerData();
		UserDataRecord hasAcceptedPrivacy;
		UserDataRecord noAds;
		UserDataRecord analyticsData;
		UserDataRecord settingsData;
		UserDataRecord customizationData;

		// TryGetValue leaves the record null for an absent key, so each field is overwritten only
		// when its key exists.
		resultData.TryGetValue("HasAcceptedPrivacy", out hasAcceptedPrivacy);
		if (hasAcceptedPrivacy != null) playerData.hasAcceptedPrivacy = Convert.ToBoolean(hasAcceptedPrivacy.Value);

		resultData.TryGetValue("NoAds", out noAds);
		if (noAds != null) playerData.noAds = Convert.ToBoolean(noAds.Value);

		resultData.TryGetValue("AnalyticsData", out analyticsData);
		// JsonUtility keeps the type's default value for any field missing from the stored JSON.
		if (analyticsData != null) playerData.analyticsData = JsonUtility.FromJson<AnalyticsData>(analyticsData.Value);

		resultData.TryGetValue("SettingsData", out settingsData);
		if (settingsData != null) playerData.settingsData = JsonUtility.FromJson<SettingsData>(settingsData.Value);

		resultData.TryGetValue("CustomizationData", out customizationData);
		if (customizationData != null) playerData.customizationData = JsonUtility.FromJson<CustomizationData>(customizationData.Value);

		return playerData;
	}
}
