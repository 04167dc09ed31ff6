/*
 * Drives one level button on the level-select map. SetStars shows the earned stars at once.
 * SetStarsAnimation reveals them one by one with sound when the card is active, and shows them
 * instantly otherwise. Both first grey out and lock the card when no star was earned. LoadLevel
 * records the level, loads its configuration, resets star scores and raises onLevelLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using meUI;

public class UILevelCard : MonoBehaviour
{

    Transform starsRoot;

    public GameObject[] stars;

    public GameObject[] starsBase;

    public Text levelText;
    Image thisSprite;

    public Sprite starBaseGray;
    public Sprite starBase;

    public int currentLevel;
    void Start()
    {
        AttachAnimator();
    }
    void OnEnable()
    {
        starsRoot = gameObject.transform.FindChild("StarsCollections");
        thisSprite = GetComponent<Image>();
    }

    void OnDisable()
    {
        StopCoroutine("PlayStarsOnLevelComplete");
    }

    /// <summary>
    /// Adds an Animator to any star without one and assigns the level-select star controller, so
    /// the reveal's Play trigger has something to drive.
    /// </summary>
    void AttachAnimator()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            if (!stars[i].GetComponent<Animator>())
            {
                stars[i].gameObject.AddComponent<Animator>();
            }
            stars[i].GetComponent<Animator>().runtimeAnimatorController = UIRoot.root.levelSelect.starsAnimator;
        }
    }

    /// <summary>
    /// Order matters: currentLevel is stored before the level loads, and star scores are reset
    /// before onLevelLoad listeners run.
    /// </summary>
    public void LoadLevel()
    {
        meGameController.CuisineInfo.currentLevel = currentLevel;
        LevelConfigure.getInstance.LoadLevel(currentLevel);
        MeCoinCounter.InitiateStarScores();
        Events.onLevelLoad.Invoke();
    }

    /// <summary>
    /// Fetches the Image again so this works even before OnEnable has cached it; a missing Image is
    /// ignored.
    /// </summary>
    public void ChangeImage(Sprite sprite)
    {
        thisSprite = GetComponent<Image>();
        if (thisSprite != null)
        {
            thisSprite.sprite = sprite;
        }
    }

    public void ResetStars()
    {
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Zero stars locks the card. For example, earned 2 shows stars 0 and 1 and hides star 2. stars
    /// must hold three entries.
    /// </summary>
    public void SetStars(int earned)
    {
        if (earned == 0)
        {
            ChangeCardStatus(false);
        }
        else
        {
            ChangeCardStatus(true);
        }

        for (int i = 0; i < 3; i++)
        {
            if (i < earned)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }
    }

    public void SetStarsAnimation(int earned)
    {
        if (earned == 0)
        {
            ChangeCardStatus(false);
        }
        else
        {
            ChangeCardStatus(true);
        }

        // A coroutine cannot start on an inactive object, so the stars are set instantly instead.
        if (gameObject.activeSelf 
            && gameObject.activeInHierarchy)
        {
            StartCoroutine(PlayStarsOnLevelComplete(earned));
        }
        else
        {
            SetStarsIfNotSet(earned);
        }
    }

    private void SetStarsIfNotSet(int starsEarned)
    {
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);
        }

        for (int i = 0; i < starsEarned; i++)
        {
            stars[i].SetActive(true);
        }
    }

    void invokeCard(int earned)
    {
    }

    /// <summary>
    /// Hides all stars, waits 0.5 s, then turns on each earned star with its Play animation and
    /// matching sound, 0.35 s apart. uiStarsWonLevelSelect needs one entry per earned star.
    /// </summary>
    IEnumerator PlayStarsOnLevelComplete(int starsEarned)
    {

        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);
        }

        yield return new WaitForSeconds(.5f);
        int loopCount = 0;

        while (loopCount < starsEarned)
        {
            stars[loopCount].SetActive(true);
            stars[loopCount].GetComponent<Animator>().SetTrigger("Play");

            meAudioController.Instance.PlayLocationAudio(UIRoot.root.UiAudioSource, meAudioController.Instance.uiStarsWonLevelSelect[loopCount], false);

            yield return new WaitForSeconds(0.35f);
            loopCount++;
        }
    }

    /// <summary>
    /// Locked cards cannot be clicked and show grey star bases; unlocked cards use the normal base
    /// sprite.
    /// </summary>
    public void ChangeCardStatus(bool active)
    {
        if(active == true)
        {
            GetComponent<Button>().interactable = true;
            DisableStarBase(false);
        }
        else
        {
            GetComponent<Button>().interactable = false;
            DisableStarBase(true);
        }
    }

    private void DisableStarBase(bool disable)
    {
        for (int i = 0; i < 3; i++)
        {
            // The bases are always shown; only their sprite changes.
            starsBase[i].SetActive(true);

            if (disable == true)
            {
                starsBase[i].GetComponent<Image>().sprite = starBaseGray;
            }
            else
            {
                starsBase[i].GetComponent<Image>().sprite = starBase;
            }
        }
    }
}
