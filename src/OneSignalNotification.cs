/*
 * Keeps a single notification object alive across scene loads. At start it initializes the
 * OneSignal push service with values read from the localization texts and tags the user's selected
 * language. It then requests the device's user ID and push token, which arrive through a callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Skill.Framework;

public class OneSignalNotification : MonoBehaviour {
	public static OneSignalNotification Instance { get; private set; }

	public string UserID { get; private set; }
	public string PushToken { get; private set; }
	
	void Awake() {
		// A later instance destroys its own object, so the first one created stays in place across
		// scene loads.
		if (Instance != null) {
			Destroy(gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void OnDestroy() {
		if (Instance == this) {
			Instance = null;
		}
	}

	void Start() {
		OneSignal.Init(Localization.Instance.GetText("AppId"), Localization.Instance.GetText("PNumber"), HandleNotification);
		
		OneSignal.SendTag("Language", Localization.Instance.SelectedLanguage.Name);
		GetUserId();
	}

	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}

	public void GetUserId() {
		// IDs are requested only while none has been received; IdsAvailable stores both values
		// when the service answers.
		if (string.IsNullOrEmpty(UserID)) {
			OneSignal.GetIdsAvailable(IdsAvailable);
		}
	}

	private void IdsAvailable(string userID, string pushToken) {
		UserID = userID;
		PushToken = pushToken;
	}
}
