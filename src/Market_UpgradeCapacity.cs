/*
 * Drives one upgrade card in the market: a row of cover objects shows how much capacity has been
 * bought, and an Animator on the card image plays a "Play" trigger whenever the card changes.
 * Setting Capacity redraws every cover at once, while the animation methods play the trigger and
 * change a single cover or the card sprite 0.2 seconds later through Invoke. isLassiStation
 * inverts what an active cover means. Invoke looks up methods by name, so the strings must match
 * the method names.
 */
using UnityEngine;
using UnityEngine.UI;

public class Market_UpgradeCapacity : MonoBehaviour
{
    public GameObject[] capacityCovers;
    public Image cardImage;

    private Sprite spriteIcon;

    public bool isLassiStation;

    private int capacity;
    /// <summary>
    /// Every assignment redraws all covers right away, even when the value has not changed.
    /// </summary>
    public int Capacity
    {
        get { return capacity; }
        set
        {
            capacity = value;
            UpdateCapacity();
        }
    }

    public int objID;
    public UpgradeCardType type;

    /// <summary>
    /// Takes the 128x128 pixel region at the texture's bottom-left corner and puts the pivot at its
    /// centre.
    /// </summary>
    public Sprite getSprite(Texture2D texture)
    {
        return Sprite.Create(texture, new Rect(0, 0,128, 128), new Vector2(0.5f, 0.5f));
    }

    public void IncreaseCapacity()
    {
        if (capacityCovers == null || capacityCovers.Length == 0)
            return;
        cardImage.gameObject.GetComponent<Animator>().SetTrigger("Play");
            // Reveals the cover at index capacity, which is the slot just past the ones already
            // filled.
            capacityCovers[capacity].SetActive(true);
            capacityCovers[capacity].GetComponent<Animator>().SetTrigger("Play");

    }

    public void UpgradeCapacityAnimation()
    {
        if (capacityCovers == null || capacityCovers.Length == 0)
            return;

        cardImage.gameObject.GetComponent<Animator>().SetTrigger("Play");
        // Hides the slot at index capacity 0.2 seconds after the card animation starts.
        Invoke("UpdateCapacitySlot",0.2f);
    }

    public void UpgradeAnimation()
    {
        if (capacityCovers == null || capacityCovers.Length == 0)
            return;
        cardImage.gameObject.GetComponent<Animator>().SetTrigger("Play");
    }

    void UpdateCapacitySlot()
    {
        // Once capacity has reached the cover count, no slot is left to hide, so nothing happens.
        if(capacityCovers.Length>capacity)
            capacityCovers[capacity].SetActive(false);
    }

    public void FlipImage(Sprite cardSprite)
    {
        // The sprite is held in a field because the delayed ChangeImage call cannot take
        // arguments.
        spriteIcon = cardSprite;
        cardImage.gameObject.GetComponent<Animator>().SetTrigger("Play");
        if(spriteIcon!=null)
            Invoke("ChangeImage",0.2f);
    }
    void ChangeImage()
    {
        if(spriteIcon!=null)
        {
            cardImage.sprite = spriteIcon;
            // Clearing the field means a later ChangeImage call left over from an earlier flip has
            // no effect.
            spriteIcon = null;
        }
    }
    public void FlipImage(Texture2D cardSprite)
    {
        spriteIcon = getSprite(cardSprite);
        cardImage.gameObject.GetComponent<Animator>().SetTrigger("Play");
        if (spriteIcon != null)
            Invoke("ChangeImage", 0.2f);
    }


    private void UpdateCapacity()
    {
        if (capacityCovers == null || capacityCovers.Length == 0)
            return;

        // Example: 4 covers, capacity 2, not a Lassi station. All covers are switched on, then
        // covers 0 and 1 are switched off, leaving 2 and 3 visible. On a Lassi station only 0 and
        // 1 are visible.
        for (int i=0;i<capacityCovers.Length;i++)
        {
            if (isLassiStation)
                capacityCovers[i].SetActive(false);
            else
                capacityCovers[i].SetActive(true);
        }
        for (int i=0;i<capacity;i++)
        {
            if (isLassiStation)
                capacityCovers[i].SetActive(true);
            else
                capacityCovers[i].SetActive(false);
        }
    }
}
