/*
 * Shows short story panels. CheckForPStory picks the StoryElement matching the current cuisine,
 * and also the level for level-complete stories. ShowPStory loads that element's prefab from
 * Resources and fades in its dialogue. StoryClicked dismisses the panel and records the story ID
 * in player data. A cuisine-start story is shown only while its ID is unrecorded; a matching
 * level-complete story shows every time. Awake publishes the single static instance, and
 * storyPanel and storyId hold the one story on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIProgressiveStoryController : UIBaseProperty
{
    public static UIProgressiveStoryController instance;
    private GameObject storyPanel;
    public Text StoryText;
    public Text tapToContinueText;
    private int storyId=-1;
    public List<StoryElement> StoryElements;
    public bool disableStory;

    private void Awake()
    {
        instance = this;
    }

    #region Public Methods
    /// <summary>
    /// Loads the prefab from the "ProgressiveStory/" resources folder and returns early if it is
    /// missing. The dialogue fades in, global audio fades down, and the tap prompt appears after 5
    /// seconds.
    /// </summary>
    public void ShowPStory(StoryElement storyElement)
    {
        storyPanel = Resources.Load("ProgressiveStory/" + storyElement.PrefebName) as GameObject;
        if(storyPanel == null)
        {
            return;
        }
        storyPanel = Instantiate(storyPanel);
        StartCoroutine(type(storyElement.Dialogue));
        storyId = storyElement.storyId;
        UIRoot.root.globalAudio.Fade(0.25f, true);
        Invoke("ShowTapToContinueText", 5f);
    }

    public void CheckForPStory(PStoryType type)
    {
        if(disableStory)
        {
            return;
        }
        StoryElement selectedElement = null;
        if (meGameController.playerDaya.pStoryShown == null)
        {
            meGameController.playerDaya.pStoryShown = new List<int>();
        }
        if (type == PStoryType.LevlComplete)
        { 
            // Find returns the first matching element, or null when none matches.
            selectedElement = StoryElements.Find(x => x.cusine == meGameController.CurrentCusine && x.LevelNo == meGameController.CuisineInfo.currentLevel && x.pStoryType == type);
        }
        else if (type == PStoryType.CusineStart)
        {
            selectedElement = StoryElements.Find(x => x.cusine == meGameController.CurrentCusine && x.pStoryType == type);
        }
        if (selectedElement != null)
        {
            if (type == PStoryType.LevlComplete || !meGameController.playerDaya.pStoryShown.Contains(selectedElement.storyId))
            {
                ShowPStory(selectedElement);
                root.SetActive(true);
            }
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Clears the text, waits 0.5 s, then makes it transparent at once and fades it to white over
    /// 1.5 s, ignoring time scale.
    /// </summary>
    IEnumerator type(string s)
    {
        StoryText.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        StoryText.CrossFadeAlpha(0, 0, false);
        StoryText.CrossFadeColor(Color.white, 1.5f, true, true);
        StoryText.text = s;
        yield return null;
    }

    /// <summary>
    /// Taps are ignored until the prompt is visible. After that the story ID is recorded once, the
    /// panel's "Out" animation plays, and the panel is destroyed a second later.
    /// </summary>
    public void StoryClicked()
    {
        if (!tapToContinueText.gameObject.activeSelf)
        {
            return;
        }
        if (meGameController.playerDaya.pStoryShown == null)
        {
            meGameController.playerDaya.pStoryShown = new List<int>();
        }
        if (!meGameController.playerDaya.pStoryShown.Contains(storyId))
        {
            meGameController.playerDaya.pStoryShown.Add(storyId);
        }
        storyPanel.GetComponentInChildren<Animator>().SetTrigger("Out");
        Invoke("DelayHide",1);
        StoryText.CrossFadeAlpha(0, 0.5f, false);
        tapToContinueText.gameObject.SetActive(false);
        UIRoot.root.globalAudio.Fade(0.5f, false);
    }

    private void DelayHide()
    {
        DestroyImmediate(storyPanel.gameObject);
        root.SetActive(false);
    }

    private void ShowTapToContinueText()
    {
        tapToContinueText.gameObject.SetActive(true);
    }
    #endregion
}

/// <summary>
/// Inspector data for one story: which cuisine, level and trigger type select it, plus its text and
/// the prefab name to load.
/// </summary>
[System.Serializable]
public class StoryElement
{
    public int storyId;
    public EnumCusine cusine;
    public int LevelNo;
    public string Dialogue;
    public string PrefebName;
    public PStoryType pStoryType;
}
