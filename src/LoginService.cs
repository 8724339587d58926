/*
 * Initializes the Facebook SDK and signs the player into PlayFab, reporting each through an RSG
 * promise. Init resolves Unregistered after a fresh SDK init and Facebook when the SDK was already
 * initialized.
 */
using RSG;
using PlayFab;
using PlayFab.ClientModels;
using System;

public static class LoginService {
	public static Promise<UserType> Init() {
		var promise = new Promise<UserType>();

		try {
			if (!Facebook.Unity.FB.IsInitialized) {
				Facebook.Unity.FB.Init(() => {
					promise.Resolve(UserType.Unregistered);
					Facebook.Unity.FB.ActivateApp();
				});
			} else {
				promise.Resolve(UserType.Facebook);
			}
		}
		catch (Exception e) {
			promise.Reject(e);
		}

		return promise;
	}

	public static Promise LoginWithCustomID(string customID = "") {
		var promise = new Promise();
		// A null or empty ID falls back to the device's unique identifier, and CreateAccount makes
		// PlayFab create an account for an unknown ID.
		var request = new LoginWithCustomIDRequest {
			CreateAccount = true,
			CustomId = string.IsNullOrEmpty(customID) ? UnityEngine.SystemInfo.deviceUniqueIdentifier : customID
		};

		try {
			PlayFabClientAPI.LoginWithCustomID(request, 
			result => promise.Resolve(),
			error => promise.Reject(new Exception(error.ErrorMessage))
			);
		}
		catch (Exception e) {
			promise.Reject(e);
		}

		return promise;
	}
}
