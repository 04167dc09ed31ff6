/*
 * Wraps Google Play Games sign-in, leaderboards, achievements and one cloud save slot, and
 * reconciles that save with the local player data in meGameController.playerDaya. Sign-in runs
 * AuthenticateUserForGPS, whose callback either opens a UI a caller asked for or starts
 * LoadCloudData. Loading goes OpenSavedGame, SavedGameOpened, LoadGameData, SavedGameDataRead,
 * then CompareLocalandCloudData, which keeps local data, adopts the cloud copy, or asks the player
 * through a popup. Saving shares the same open path but is blocked until isSyncCompleted turns
 * true. The readmydata and writemydata flags tell the shared open callback which direction the
 * request goes.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;
using System.Text;
using Prime31;

public class meGpsController{

	/// <summary>
	/// Keeps the last deserialized cloud save between CompareLocalandCloudData and the later
	/// handleCloudSyncIfInGame or loadCloudDataToLocal calls.
	/// </summary>
	PlayerData cloudData;
	public bool isWaitingForAuthentication =false;
	private string statusText = "Ready";
	public string textStatus = "Status Info.....";

	byte[] myData;
	byte[] byteArrFromCloud;

	/// <summary>
	/// Remembers which UI to open once a pending sign-in succeeds. Achievements win if both flags
	/// are set, and a failed sign-in clears both.
	/// </summary>
	bool callAchievementMethod = false;
	public bool callLeaderBoardMethod = false;

	string functionToBeCalled;

	bool isFirstTimeLogin = false;

	string myCloudData = "userDataOnCloud";

	bool readmydata=false;
	bool writemydata=false;
	public string savedDataText;

	/// <summary>
	/// Gates SaveDataToCloud. It turns true once the cloud save has been compared, adopted,
	/// declined, or has failed to deserialize; signOut sets it back to false.
	/// </summary>
	public bool isSyncCompleted = false;

	/// <summary>
	/// Set when newer cloud data arrives during gameplay so the popup is deferred;
	/// handleCloudSyncIfInGame later shows it and clears this flag.
	/// </summary>
	public bool isClouddataDownloaded = false;

	/// <summary>
	/// The class derives from no Unity type, so Start and Update run only when some caller invokes
	/// them. Start sets up Play Games with saved games enabled and debug logging on.
	/// </summary>
	public void Start()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.EnableSavedGames().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();
	}

	void Update()
	{
		
	}

	public bool CheckUserLoggedIn ()
	{
		if( Social.localUser.authenticated)
		{
			return true;
		}
		return false;
	}

	public void AuthenticateUserForGPS()
	{

		Debug.Log("GPS  ::  AuthenticateUserForGPS + : isWaitingForAuthentication ::  " + isWaitingForAuthentication);

		// Returns at once while a sign-in request is marked as in flight.
		if(isWaitingForAuthentication)
		{
			return;
		}

		if (!Social.localUser.authenticated)
		{
			isWaitingForAuthentication = true;
			statusText = "Authenticating...";

			if(!meGameController.playerDaya.isLogedInGPS)
			{
				isFirstTimeLogin = true;
			}

			// Configuration and activation are repeated here, so this sign-in path does not depend
			// on Start having run first.
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.EnableSavedGames().Build();
			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.Activate ();

			Social.localUser.Authenticate((bool success) => 
				{

					Prime31.EtceteraAndroid.hideProgressDialog();

					isWaitingForAuthentication = false;
					statusText = success ?
						"Succesfully Authenticated" : "Authentication Failed";
					Debug.Log("GPS  ::  authontication call back :: " + statusText);

					if(success)
					{
						meGameController.playerDaya.isLogedInGPS = true;

						// Only one follow-up runs: a pending achievements request, else a pending
						// leaderboard request, else a settings refresh plus a cloud load. So a
						// sign-in started from ShowAchievements does not also start a cloud load.
						if(callAchievementMethod)
						{
							callAchievementMethod = false;
							Social.ShowAchievementsUI();
						}
						else if(callLeaderBoardMethod)
						{
							callLeaderBoardMethod = false;
							Social.ShowLeaderboardUI();
						}
						else
						{
							UIRoot.root.popups.settings.setStatusText();
								
								LoadCloudData();
						}

						getUserEmail();
					}
					else
					{
						Prime31.EtceteraAndroid.hideProgressDialog();
						// Records the failed sign-in in PlayerPrefs under "GiveSignin" as -1.
						PlayerPrefs.SetInt("GiveSignin",-1);
						callAchievementMethod = false;
						callLeaderBoardMethod = false;
					}
				});
			isWaitingForAuthentication = false;

			Prime31.EtceteraAndroid.hideProgressDialog();
		}
	}

	/// <summary>
	/// Posts only while signed in; otherwise the score is dropped without error. The callback only
	/// logs the outcome.
	/// </summary>
	public void PostToLeaderBoard(int score, string leaderBoardID)
	{

		if (Social.localUser.authenticated)
		{
			Social.ReportScore (score, leaderBoardID, (bool success) => {
				if(success)
				{
					Debug.Log("score posted");
				}
				else
				{
					Debug.Log("score posted not");
				}
			});
		}

	}

	public void UnlockAchievement (string achievementID)
	{
		if (Social.localUser.authenticated)
		{
			// In Unity's Social API, a progress of 100.0 means the achievement is fully unlocked.
			Social.ReportProgress(achievementID, 100.0f, (bool success) => {
				if(success)
				{
				}
			});
		}
	}

	/// <summary>
	/// When signed out, this sets the pending flag and signs in, and the sign-in callback then
	/// opens the leaderboard. The UI therefore appears only if sign-in succeeds.
	/// </summary>
	public void ShowLeaderBoard ()
	{
		if (!Social.localUser.authenticated)
		{
			callLeaderBoardMethod = true;
			AuthenticateUserForGPS ();
		}
		else
		{
			Social.ShowLeaderboardUI();
		}

	}

	public void ShowAchievements ()
	{
		if (!Social.localUser.authenticated)
		{
			callAchievementMethod = true;
			AuthenticateUserForGPS ();
		}
		else
		{
			Social.ShowAchievementsUI();
		}
	}

	/// <summary>
	/// Returns without saving until isSyncCompleted is true. The two flags make the shared open
	/// callback write rather than read.
	/// </summary>
	public void SaveDataToCloud()
	{
		if(!isSyncCompleted)
		{
			return;
		}
		writemydata=true;
		readmydata=false;
		OpenSavedGame();
	}

	public void OnStateSaved(bool success, int slot) {
		if (success) {
			textStatus="Saving success";
		} else {
			textStatus="Saving failed";
		}
	}

	public void LoadCloudData()
	{
		writemydata=false;
		readmydata=true;
		OpenSavedGame();
	}

	/// <summary>
	/// The local name, not the myCloudData field, selects the slot, so loads and saves hit the same
	/// slot. Conflicts are resolved automatically with the UseUnmerged strategy, and data may come
	/// from cache or network.
	/// </summary>
	void OpenSavedGame() { 

		string myCloudData = "SaveMasalaExpress";
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;  
		savedGameClient.OpenWithAutomaticConflictResolution(myCloudData,DataSource.ReadCacheOrNetwork,ConflictResolutionStrategy.UseUnmerged,SavedGameOpened);

	}

	void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) { 
		if(status==SavedGameRequestStatus.Success)
		{
			// Write wins over read if both flags are set; SaveDataToCloud and LoadCloudData each
			// set one flag and clear the other.
			if(writemydata)
			{
				myData=GetByteArray(meGameController.playerDaya);
				// TimeSpan(1,2,0,30,0) is days, hours, minutes, seconds and milliseconds. Every
				// save records this constant of 1 day 2 hours 30 seconds as played time, not
				// measured playtime.
				TimeSpan playedTime = new TimeSpan(1,2,0,30,0);
				SaveGame(game,myData,playedTime);
			}
			else if(readmydata)
			{
				LoadGameData(game);
			}
		}
		else
		{
			// When the open fails, nothing is read or written; only the progress dialog is hidden.
			Prime31.EtceteraAndroid.hideProgressDialog();
		}
	}

	void SaveGame (ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime) { 
		Debug.Log ("GPS :: save my game");
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;           
		SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder () .WithUpdatedPlayedTime (totalPlaytime) .WithUpdatedDescription 
			("Saved game at " + DateTime.Now) .Build (); 
		 
		savedGameClient.CommitUpdate (game, updatedMetadata, savedData, SavedGameWritten); 
		// Keeps an ASCII rendering of the serialized bytes for display. BinaryFormatter output is
		// binary, so much of it is not readable text.
		savedDataText=" saving "+UTF8Encoding.ASCII.GetString(savedData);
	}

	public void SyncCloudDataToLocal()
	{
		Debug.Log ("syncclouddatatolocal");
		if(byteArrFromCloud!=null)
		{
			ByteToObject(byteArrFromCloud);
		}
	}

	public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
	{ 
		if(status==SavedGameRequestStatus.Success)
		{ 
			Debug.Log("GPS ::saving to cloud++++++++++++++********************"); 
			textStatus="Saving success"; 
		}
		else 
		{
			Debug.Log("GPS :: saving to cloud FAILED    ++++++++++++++********************"); 
			textStatus="Saving failed"; 
		}
	}

	void LoadGameData(ISavedGameMetadata game)
	{ 
		Debug.Log ("GPS :: load my data");
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame; 
		savedGameClient.ReadBinaryData(game,SavedGameDataRead);
	}

	public void SavedGameDataRead(SavedGameRequestStatus status, byte[] data)
	{ 
		Debug.Log ("GPS :: SavedGameDataRead status :: "+status);
		if(status==SavedGameRequestStatus.Success)
		{ 
			// The bytes are kept in byteArrFromCloud for SyncCloudDataToLocal and passed on for
			// comparison. The dialog is hidden whatever the status.
			byteArrFromCloud=data;
			CompareLocalandCloudData(data);
		} 
		else
		{ 
			Debug.Log("LOAD to cloud FAILED++++++++++++++********************"); 
			textStatus="Failed in loading";
		}
		Prime31.EtceteraAndroid.hideProgressDialog();
	}

	public byte[] GetByteArray(PlayerData data)
	{
		Debug.Log ("GPS :: GetByteArray");
		// BinaryFormatter requires PlayerData and everything it references to be serializable, or
		// Serialize throws.
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, data);
		return ms.ToArray();
	}

	public PlayerData ByteToObject(byte[] byteArr)
	{
		Debug.Log ("GPS :: ByteToObject" );
		try
		{
			BinaryFormatter binForm = new BinaryFormatter();
			MemoryStream memStream = new MemoryStream();
			// The bytes are copied into the stream, which is then rewound to position 0; without
			// the rewind, Deserialize would start at the end and fail.
			memStream.Write(byteArr, 0, byteArr.Length);
			memStream.Seek(0, SeekOrigin.Begin);

			return (PlayerData)binForm.Deserialize(memStream);
		}
		catch(Exception e)
		{
			// A save that will not deserialize or cast still counts as synced, so local data can
			// be saved to the cloud afterwards; the caller gets null.
			isSyncCompleted = true;
			Debug.Log ("GPS :: Exception ByteToObject + " + e.Message );
		}

		return null;
	}

	public void CompareLocalandCloudData(byte[] byteArr)
	{
		Debug.Log ("GPS :: CompareLocalandCloudData conflict resolver " );
		Prime31.EtceteraAndroid.hideProgressDialog();

		if(byteArr != null && byteArr.Length > 0)
		{

			cloudData = ByteToObject(byteArr);

			if(cloudData == null)
			{
				return;
			}

			// If the local profile is tied to a different account and is not the literal "User01",
			// the cloud copy is taken outright, with no popup.
			if(!meGameController.playerDaya.userID.Equals("User01") && !meGameController.playerDaya.userID.Equals(getUserID()))
			{
				meGameController.playerDaya.userID = getUserID();
				loadCloudDataToLocal();
				return;
			}
			meGameController.playerDaya.userID = getUserID();

			// fileID decides which copy is newer. A cloud fileID of 12 against a local 9 offers
			// the cloud copy, while equal values such as 9 and 9 keep local data and mark sync
			// complete.
			if(cloudData.fileID > meGameController.playerDaya.fileID)
			{
				// During gameplay or the in-game tutorial, the popup waits behind
				// isClouddataDownloaded. Otherwise, any UI tutorial is force-finished before the
				// popup receives the cloud data.
				if(meGameController.controller.gameState == meGameController.GameState.InGame  ||  meGameController.controller.gameState == meGameController.GameState.TutorialIngame)
				{
					isClouddataDownloaded = true;
				}
				else
				{
					if(UIRoot.root.tutorial.isInUITutorial())
					{
						UIRoot.root.tutorial.ForceFinishTutorial();
					}

					UIRoot.root.popups.cloudSyncPopup.Show();
					UIRoot.root.popups.cloudSyncPopup.setCloudData(cloudData);
				}
			}
			else
			{
				isSyncCompleted = true;
			}

		}
		else
		{

			// With no cloud save, a local profile that belongs to another account is replaced by a
			// fresh PlayerData for this account, saved, and the first scene is reloaded.
			if(!meGameController.playerDaya.userID.Equals("User01") && !meGameController.playerDaya.userID.Equals(getUserID()))
			{
				meGameController.playerDaya = new PlayerData();
				meGameController.playerDaya.userID = getUserID();
				meGameController.controller.Save ();
				isSyncCompleted = true;


				UnityEngine.SceneManagement.SceneManager.LoadScene(0);

				return;
			}
			else
			{
				isSyncCompleted = true;
			}
		}
	}

	public void handleCloudSyncIfInGame()
	{
		// Assumes cloudData is set, which holds when isClouddataDownloaded was raised by
		// CompareLocalandCloudData.
		isClouddataDownloaded = false;
		Debug.Log ("GPS :: Cloud Data is greator showing in ui menu " +" cloudData.fileID " +cloudData.fileID + "playerDaya.fileID" + meGameController.playerDaya.fileID);
		UIRoot.root.popups.cloudSyncPopup.Show();
		UIRoot.root.popups.cloudSyncPopup.setCloudData(cloudData);
	}

	public void loadCloudDataToLocal()
	{
		// Does nothing when there is no cloud copy. Otherwise the local profile is replaced,
		// stamped with the signed-in id and saved, and scene 0 is reloaded so everything rebuilds
		// from it.
		if (cloudData != null)
		{
			Debug.Log ("GPS :: Loading scean");
			meGameController.playerDaya = cloudData;
			meGameController.playerDaya.userID = getUserID();
			meGameController.controller.Save ();
			isSyncCompleted = true;

			meGameController.controller.pluginManager.SceneReloading();

            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}


	}

	public void useLocalData()
	{
		// The flag is set before the save is requested because SaveDataToCloud refuses to run
		// while it is false.
		isSyncCompleted = true;

		meGameController.controller.pluginManager.saveDataToCloud ();
	}

	public void signOut()
	{
		// Sign-out happens only when the internet check passes. Resetting isSyncCompleted blocks
		// cloud saves until a later sign-in has compared data again.
		if(meGameController.controller.pluginManager.checkInternetAvailability())
		{
			PlayGamesPlatform.Instance.SignOut ();
			meGameController.playerDaya.isLogedInGPS = false;
			isSyncCompleted = false;
			UIRoot.root.popups.settings.setStatusText ();
		}
	}

	string getUserID()
	{
		// The signed-in account id is compared against playerDaya.userID to detect an account
		// switch.
		return Social.localUser.id;
	}

	void getUserEmail()
	{

	}
}
