/*
 * Plays the intro by showing one scene at a time for equal shares of storyTime. A skip, or the end
 * of play, raises onStoryComplete once.
 */
using UnityEngine;
using System.Collections;

// The intro story: shows its scenes one after another, then reports the story complete (also on skip).
public class meMainStory : MonoBehaviour
{
	public static meMainStory Instance { get; private set; }
	public GameObject[] scenes = new GameObject[0];
	public float storyTime = 20f;
	bool finished;

	void Awake()
	{
		Instance = this;
	}

	public void PlayStory()
	{
		finished = false;
		StartCoroutine(Playing());
	}

	IEnumerator Playing()
	{
		// Example: storyTime 20 with 4 scenes → 5 seconds each; Max avoids dividing by zero when
		// there are no scenes.
		float sceneTime = storyTime / Mathf.Max(1, scenes.Length);
		for (int i = 0; i < scenes.Length; i++)
		{
			for (int j = 0; j < scenes.Length; j++)
				scenes[j].SetActive(j == i);
			yield return new WaitForSeconds(sceneTime);
		}
		if (scenes.Length == 0)
			yield return new WaitForSeconds(storyTime);
		Complete();
	}

	public void SkipStory()
	{
		Complete();
	}

	void Complete()
	{
		// Guards against a second onStoryComplete when a skip and the end of play both arrive;
		// StopAllCoroutines ends Playing early on skip.
		if (finished)
			return;
		finished = true;
		StopAllCoroutines();
		if (Events.onStoryComplete != null)
			Events.onStoryComplete();
	}
}
