/*
 * Fetches publisher data from PlayFab title data and parses it with Unity JSON into a
 * PublisherData.
 */
using System;
using System.Collections.Generic;
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public static class PublisherDataService {
	private const string PUBLISHER_DATA_KEY = "PublisherData";
	
	public static Promise<PublisherData> GetPublisherData() {
		Promise<PublisherData> promise = new Promise<PublisherData>();
		
        // The key joins a fixed prefix, the configured version and "Android", so a version of 3
        // reads "PublisherData3Android". A key absent from the result throws and rejects.
        string publisherDataKey = PUBLISHER_DATA_KEY + SingletonScriptableObject<Config>.Instance.publisherDataVersion + "Android";

        var request = new GetTitleDataRequest {
			Keys = new List<string> {
				publisherDataKey
			}
		};

		PlayFabClientAPI.GetTitleData(request,
		result => {
			try {
				var publisherData = JsonUtility.FromJson<PublisherData>(result.Data[publisherDataKey]);
				promise.Resolve(publisherData);
			} catch (Exception e) {
				promise.Reject(e);
			}
		},
		error => promise.Reject(new Exception(error.ErrorMessage))
		);
		
		return promise;
	}
}
