/*
 * Static delegate fields that act as a global hub for tutorial progress signals. Listeners add
 * handlers with +=, as TutorialController does for start, finish and process complete. Because
 * they are plain fields rather than events, any code may also invoke or overwrite them.
 */
using UnityEngine;

public class meTutorialHandler {


		public delegate void OnProcessComplete();
		public static OnProcessComplete onProcessComplete;

		public delegate void OnTutorialFinish();
		public static OnTutorialFinish onTutorialFinish;

		public delegate void OnTutorialStart();
		public static OnTutorialStart onTutorialStart;

		public delegate void OnTutorialSkip();
		public static OnTutorialSkip onTutorialSkip;

		public delegate void OnTutorialStationProcessed();
		public static OnTutorialStationProcessed onTutorialStationProcessed;

		public delegate void OnTutorialItemPlaced();
		public static OnTutorialItemPlaced onTutorialItemPlaced;

}
