/*
 * Shows an Android alert through Prime31's EtceteraAndroid, with a greeting, a list of requested
 * permissions and a single OK button.
 */
using UnityEngine;
using Prime31;

public class PermissionController : MonoBehaviour {

	public static PermissionController instance;
	void Awake(){
		// Each Awake overwrites the static reference, so with several instances the last one
		// awakened wins.
		instance = this;
	}
	string data="Empty";
	string message_greet = "Hi All, Welcome to Masala express.\nThis game is Ad Supported and showing ad gives us better revenue that will help us make better games for you\n";
	string message_permission_list ="List of Permissions we need:\n"+
	"\n-> Phone details and storage to save data." +
	"\n-> Location to serve relevant ads." +
	"\n-> Phone State to serve uninterrupted ads. " +
	"\n-> Microphone access to better Ad Experience.";
	public void DisplayPermissionMessage(){
		EtceteraAndroid.showAlert ("Permission Required!",message_greet+"\n"+message_permission_list,"OK");
	}
}
