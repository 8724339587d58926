/*
 * Fetches the Rules entry of PlayFab title data and parses it with Unity JSON into a RulesData,
 * settling an RSG promise.
 */
using System;
using System.Collections.Generic;
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class RulesDataService : MonoBehaviour {
	private const string RULES_DATA_KEY = "Rules";

	public static Promise<RulesData> GetRulesData() {
		Promise<RulesData> promise = new Promise<RulesData>();

		var request = new GetTitleDataRequest {
			Keys = new List<string> {
				RULES_DATA_KEY
			}
		};

		PlayFabClientAPI.GetTitleData(request,
		result => {
			try {
				// A missing Rules key throws KeyNotFoundException and rejects. The method is
				// static, so it needs no component instance.
				var rulesData = JsonUtility.FromJson<RulesData>(result.Data[RULES_DATA_KEY]);
				promise.Resolve(rulesData);
			} catch (Exception e) {
				promise.Reject(e);
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);
		
		return promise;
	}
}
