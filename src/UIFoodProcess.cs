/*
 * Shows the recipe popup for an ordered food. CreateProcess fills one order layer for a single
 * item, or two layers joined by a plus sign for a combo, adds a salad or rice topping and header
 * suffix, then waits for the layer offsets to be written before positioning the content. ShowFood
 * and ShowFoodIntro open the popup with a camera blur, and ShowFood also pauses the game.
 * OnCloseButton animates the popup out, and Hide restores the time scale and returns a paused game
 * to InGame. A single Paneer Tikka order also spawns a tutorial prefab when opened through
 * ShowFoodIntro.
 */
using System.Collections;
using System.Collections.Generic;
using meUI;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class UIFoodProcess : UIMonoProperty
{
    public Text headerText;
    public string defaultHeader;
    public string IntroHeader;
    public GameObject objClose;

    public UIOrderElements OrderLayerOne;
    public UIOrderElements OrderLayerTwo;
    public GameObject PlusSign;

    /// <summary>
    /// -1000 marks an offset not yet written since the last CreateProcess; WaitAndReset waits for
    /// it to change.
    /// </summary>
    public float Order1Diff;
    public float Order2Diff;

    bool isComboShowing;
    public GameObject rootObjects;
    public GameObject objPriyaFTUE;
    public string stPriyaPrefabName;
    /// <summary>
    /// True after ShowFood and false after ShowFoodIntro; the tutorial prefab is spawned only when
    /// it is false.
    /// </summary>
    bool isIntroMenu = false;

    /// <summary>
    /// For a combo it keeps waiting only while both offsets are still -1000, so a change to either
    /// one ends the wait. For a single item it waits on Order1Diff only, then positions the
    /// content.
    /// </summary>
    IEnumerator WaitAndReset()
    {
        if (isComboShowing)
        {
            while( Order1Diff == -1000f
                && Order2Diff == -1000f)
            {
                yield return null;
            }
        }
        else
        {
            while (Order1Diff == -1000f)
            {
                yield return null;
            }
        }

        SetPosition();
    }

    /// <summary>
    /// For a combo the content shifts by Order2Diff minus Order1Diff only when the first offset is
    /// larger; for example, 40 and 10 give x = -30, otherwise x stays 0. For a single item, x is
    /// Order1Diff.
    /// </summary>
    void SetPosition()
    {
        rootObjects.transform.localPosition = new Vector3(0, 0, 0);

        if (isComboShowing)
        {
            if( Order1Diff > Order2Diff)
            {
                rootObjects.transform.localPosition = new Vector3(Order2Diff - Order1Diff, 0);
            }
        }
        else
        {
            rootObjects.transform.localPosition = new Vector3(Order1Diff, 0);
        }        
    }

    public void CreateProcess(iObjects foodObject)
    {
        DestroyFtue();
        // Stops a wait left over from a previous order. The string name matches the
        // StartCoroutine("WaitAndReset") call below.
        StopCoroutine("WaitAndReset");

        if (foodObject.isComboitem)
        {
            headerText.text = foodObject.comboItem.comboItemName + SetAddonText(foodObject);
            
            
            OrderLayerOne.TurnOn(true);
            OrderLayerTwo.TurnOn(true);
            PlusSign.SetActive(true);

            // Uses the first two combo entries, so the combo needs at least two.
            OrderLayerOne.SetProcess(foodObject.comboItem.combo[0]);
            OrderLayerTwo.SetProcess(foodObject.comboItem.combo[1]);
        }
        else
        {
            headerText.text = foodObject.item.itemName + SetAddonText(foodObject);
            OrderLayerOne.TurnOn(true);
            OrderLayerTwo.TurnOn(false);
            PlusSign.SetActive(false);

            OrderLayerOne.SetProcess(foodObject.item);
            if (!isIntroMenu && foodObject.item.itemName == "Paneer Tikka")
            {
                setFTUElements();
            }
        }

        // Both toppings are cleared first so a previous order's topping does not linger. The new
        // one goes on the second layer for a combo and the first layer otherwise.
        OrderLayerOne.deactivateCoastalTopping();
        OrderLayerTwo.deactivateCoastalTopping();
        if (foodObject.coastal_AddOn >= 1)
        {
            if (foodObject.isComboitem)
            {
                OrderLayerTwo.setCoastalTopping(foodObject);
            }
            else
            {
                OrderLayerOne.setCoastalTopping(foodObject);   
            }
        }    
        
        isComboShowing = foodObject.isComboitem;
        // The sentinels are written just before the wait starts, so WaitAndReset proceeds only on
        // offsets written after this point.
        Order1Diff = -1000f;
        Order2Diff = -1000f;

        StartCoroutine("WaitAndReset");
    }

    /// <summary>
    /// Suffix by coastal_AddOn: 1 gives " &amp; Salad", 2 gives " &amp; Rice", and any other value
    /// gives an empty string; combo and single items are treated alike.
    /// </summary>
    string SetAddonText( iObjects fObject)
    {
        string returnString = string.Empty;

        if( fObject.isComboitem
            && fObject.coastal_AddOn == 1)
        {
            returnString = " & Salad";            
        }
        else if( fObject.isComboitem
            && fObject.coastal_AddOn == 2)
        {
            returnString = " & Rice";            
        }
        else if (!fObject.isComboitem
            && fObject.coastal_AddOn == 1)
        {
            returnString = " & Salad";
        }
        else if (!fObject.isComboitem
            && fObject.coastal_AddOn == 2)
        {
            returnString = " & Rice";
        }

        return returnString;
    }

    /// <summary>
    /// Loads the tutorial prefab from Resources, parents it under root and resets its local
    /// position and scale so it sits at the popup's origin.
    /// </summary>
    public void setFTUElements()
    {
        objPriyaFTUE = (GameObject)Instantiate(Resources.Load(stPriyaPrefabName, typeof(GameObject)));
        objPriyaFTUE.transform.parent = root.transform;
        objPriyaFTUE.transform.localPosition = new Vector3(0, 0, 0);
        objPriyaFTUE.transform.localScale = new Vector3(1,1,1);
    }

    /// <summary>
    /// Destroys the spawned tutorial object immediately; CreateProcess calls this first, so a new
    /// order does not stack a second copy.
    /// </summary>
    public void DestroyFtue()
    {
        if( objPriyaFTUE != null)
        {
            DestroyImmediate(objPriyaFTUE);
        }        
    }

    public void Restore()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Turns the blur off, plays Out and hides after 0.4 s so the animation can finish. During the
    /// in-game tutorial the controller is told of the close, and the time scale is restored at
    /// once.
    /// </summary>
    public void OnCloseButton()
    {
        Camera.main.GetComponent<BlurOptimized>().enabled = false;
        root.GetComponent<Animator>().SetTrigger("Out");
        Invoke("Hide", 0.4f);

        if (meGameController.controller.isInGameTutorial())
            meGameController.controller.OnProcessClose();
        
        Time.timeScale = 1;

    }

    public void ShowFood(iObjects foodObj)
    {
        isIntroMenu = true;
        Camera.main.GetComponent<BlurOptimized>().enabled = true;
        Show();

        root.GetComponent<Animator>().SetTrigger("In");
        CreateProcess(foodObj);

        // Pause freezes the level countdown until Hide sets the state back to InGame.
        meGameController.ChangeState(meGameController.GameState.Pause);
    }

    public void ShowFoodIntro(iObjects foodObj)
    {
        isIntroMenu = false;
        Camera.main.GetComponent<BlurOptimized>().enabled = true;
        Show();

        root.GetComponent<Animator>().SetTrigger("In");
        CreateProcess(foodObj);
    }

    public void ShowHandOnClose()
    {
        // Points the tutorial hand at the close button only while iMaxLevelSuccessPlayed returns
        // 0.
        if (meGameController.controller.iMaxLevelSuccessPlayed() == 0)
            UIRoot.root.hand.SetHandObject(objClose);
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Clears the tutorial hand and restores the time scale before hiding. Only a Pause state is
    /// switched back to InGame; other states are left alone.
    /// </summary>
    public override void Hide()
    {
        UIRoot.root.hand.Disablehand();
        Restore();
        base.Hide();

        if (meGameController.controller.gameState == meGameController.GameState.Pause)
            meGameController.controller.gameState = meGameController.GameState.InGame;
    }
}
