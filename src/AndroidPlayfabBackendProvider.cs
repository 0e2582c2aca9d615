/*
 * Logs in to PlayFab using this device's unique identifier and creates an account if none exists.
 * It returns that identifier straight away, and the login outcome arrives later through the result
 * or error callback.
 */
using PlayFab;
using PlayFab.ClientModels;
using System;
using UnityEngine;

public class AndroidPlayfabBackendProvider : PlayfabBackendProvider
{
	protected override string Login(Action<LoginResult> OnResult, Action<PlayFabError> OnError)
	{
		var deviceId = SystemInfo.deviceUniqueIdentifier;

		PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest()
		{
			AndroidDeviceId = deviceId,
			CreateAccount = true

		}, OnResult, OnError);
		return deviceId;
	}
}
