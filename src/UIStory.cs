/*
 * Plays the story as timed captions. OnEnable stores the enabled component in a static field,
 * which StartStoryText uses, so it needs an enabled instance. PlayStory starts the caption
 * coroutine and wires the skip button, and the story-complete event hides and unwires the button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIStory : MonoBehaviour {

	[System.Serializable]
	public class Story{
		public string _story;
		public float storyTime;
	}

	private static UIStory instance;
	public Button skipButton;
	public Text txStory;
	public Story[] mainStoryText;
	public float typingSpeed = 0.05f;

	void OnEnable()
	{
		instance=this;
		skipButton.gameObject.SetActive (false);
		// Subscribed in OnEnable and removed in OnDisable so a disabled component gets no events.
		Events.onStoryComplete += OnStoryComplete;
	}

	void OnDisable()
	{
		Events.onStoryComplete -= OnStoryComplete;
	}

	void OnStoryComplete()
	{
		skipButton.gameObject.SetActive (false);
		skipButton.onClick.RemoveAllListeners ();
	}

	void OnSkipButtonClick()
	{
		skipButton.gameObject.SetActive (false);
		meMainStory.Instance.SkipStory ();
	}

	public static void StartStoryText()
	{
		instance.PlayStory ();
	}

	void PlayStory()
	{
		StartCoroutine (StartStory ());
		skipButton.gameObject.SetActive (true);
		// Each call adds another listener, which is cleared only when the story completes.
		skipButton.onClick.AddListener (OnSkipButtonClick);
	}
	IEnumerator StartStory()
	{
		int storyIndex = 0;
		// Delays add up: with storyTime values 2 and 3, the second caption appears at 5 s.
		while (storyIndex<mainStoryText.Length) {
			yield return new WaitForSeconds (mainStoryText[storyIndex].storyTime);
			StartCoroutine (type (mainStoryText [storyIndex]._story));
			storyIndex++;
		}
	}

	IEnumerator type(string s)
	{
		// The text is made transparent instantly and then faded to white over 1.5 s, ignoring time
		// scale.
		txStory.CrossFadeAlpha (0f,0f,false);
		txStory.CrossFadeColor (Color.white,1.5f,true,true);
		txStory.text = s;
		yield return null;
	}
}
