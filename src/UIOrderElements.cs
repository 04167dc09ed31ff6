/*
 * Builds the recipe strip for one order. SetProcess fills the Initial row from an item's raw
 * texture, its process sprites and its cooked texture. When the item depends on another item, the
 * Initial row stops at the shared step, the Dependent row shows the other item's steps, and the
 * Combined row shows the remaining steps ending in the cooked result. ItemInput is set by
 * SetProcess and read by SetFinalOutCome and setCoastalTopping, so SetProcess must run first.
 * Layout follow-ups run by name after real-time delays, and the measured center is stored on the
 * food-process popup under this strip's id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIOrderElements : MonoBehaviour
{
	
	public UIProcess Initial;
	public UIProcess Dependent;
	public UIProcess Combined;
	public GameObject ArrowTop,ArrowDown;
	public Sprite spArrow;
	public Sprite spEqual;

	private string ItemName = "";

	public int id;

	meItem ItemInput;


	bool isHavingDependent = false;


	public void TurnOn(bool isActive){
		Initial.root.SetActive (isActive);
		Dependent.root.SetActive (isActive);
		Combined.root.SetActive (isActive);
	}

	/// <summary>
	/// The delay counts Time.unscaledDeltaTime, so unlike Invoke it still elapses while
	/// Time.timeScale is 0. SendMessage also reaches private methods, which is how GetCenterPoint
	/// and SetPositions are called.
	/// </summary>
	public void InvokeRealTime(string functionName, float delay)
	{
		StartCoroutine(InvokeRealTimeHelper(functionName, delay ));
	}

	IEnumerator InvokeRealTimeHelper(string functionName, float delay)
	{
		float timeElapsed = 0;
		while(timeElapsed < delay)
		{
			timeElapsed += Time.unscaledDeltaTime;
			yield return null;
		}
		SendMessage(functionName);
	}


	public Sprite GetArrow(){
		return spArrow;
	}
	public Sprite GetEqual(){
		return spEqual;
	}


	public GameObject chatniDependent,ChatniDirect;
	public GameObject Combinedroot;
	public GameObject[] coastalAddonObject;


	public void SetProcess(meItem InputItem){

		bool ischatSouthern=false;

		ItemInput = InputItem;
		ItemName = InputItem.itemName;

		int processAmt = InputItem.processIds.Length;
		isHavingDependent = (ItemInput.dependentItemID==-1)?false:true;
		int idtoFollow = 100;

		meItem DependentItem = null;

		// Stays 100 if no step matches, so SetFinalOutCome starts past the end and the Combined
		// row shows only the cooked result.
		int lastProcessIdtoFollow=100;

		if (isHavingDependent) {
			DependentItem = LevelConfigure.getItemByID (ItemInput.dependentItemID);
			// The dependent item's last process is the step where the two items meet.
			idtoFollow = DependentItem.processIds[DependentItem.processIds.Length - 1];
		}

		Initial.processImages [0].sprite = Sprite.Create (InputItem.getRawItemTexture(), new Rect (0, 0, 128, 128), Vector2.one * 0.5f);

		//set option for dependent...
		bool isfound =false;
		// Image slot i shows step i-1, and icon slot i-1 is the connector before it. Once the step
		// matching the dependent's last process is found, later iterations take the else branch,
		// so the row ends at the shared step. Example: steps [3,5,7,2] with a dependent ending in
		// 5 show 3 and 5, and lastProcessIdtoFollow becomes 2, the 0-based index of the step after
		// the match.
		for (int i = 1; i <= 4; i++) {
			if (i <= processAmt && !isfound) {
		
				if (isHavingDependent && InputItem.processIds [i - 1] == idtoFollow ) {
					lastProcessIdtoFollow=i;
					isfound = true;
				}

				// settig the chatni...
				if (meGameController.CurrentCusine == EnumCusine.Southern && ItemInput.processIds[i-1] == 9)
				{
					ischatSouthern = true;
				}

				Initial.processImages [i].sprite = meLevelController.instance.getProcessSprite(InputItem.processIds [i - 1]);
				Initial.processImages [i].gameObject.SetActive (true);
				Initial.processIcons [i].sprite = GetArrow ();
				Initial.processIcons [i - 1].gameObject.SetActive (true);
			} else {
				Initial.processIcons [i - 1].gameObject.SetActive (false);
				Initial.processImages [i].gameObject.SetActive (false);

			}
		}

		if (!isHavingDependent) {
			// The cooked image sits right after the last step at slot processAmt+1, so
			// processImages needs processAmt+2 slots; with four steps, that is slot 5.
			Initial.processImages [processAmt + 1].sprite = Sprite.Create (InputItem.getCookedTexture(), new Rect (0, 0, 128, 128), Vector2.one * 0.5f);
			Initial.processImages [processAmt + 1].gameObject.SetActive (true);

			// The marker is reparented onto the cooked image on every call. It is shown only if
			// the loop saw process id 9 under the Southern cuisine.
			ChatniDirect.transform.SetParent(Initial.processImages[processAmt+1].gameObject.transform);
			ChatniDirect.transform.localScale = new Vector3(1,1,1);
			ChatniDirect.transform.localPosition = new Vector3(0,10f,0);
			ChatniDirect.SetActive (ischatSouthern);
		
			Initial.processIcons [processAmt].sprite = GetEqual ();
			Initial.processIcons [processAmt].gameObject.SetActive (true);
		}

		Initial.Show ();


		if (isHavingDependent) {
			SetDependentItem(DependentItem, lastProcessIdtoFollow);
		}
		else {
			Dependent.Hide ();
			Combined.Hide ();
		}

		ArrowTop.SetActive (isHavingDependent);	
		ArrowDown.SetActive (isHavingDependent);


		// Runs 0.15 s later in real time, after the 0.1 s SetPositions scheduled by
		// SetFinalOutCome, so the center is measured after the Combined row has moved.
		InvokeRealTime ("GetCenterPoint", 0.15f);

		
	}

	public void setCoastalTopping(iObjects obj)
	{
		// coastal_AddOn is 1-based, so a value of 1 selects element 0. The array's last element is
		// used as the arrow.
		int coastalObjId = obj.coastal_AddOn;

		GameObject coastalAddon = coastalAddonObject[coastalObjId - 1];

		int processAmt = ItemInput.processIds.Length;

		// Both objects are attached to the Initial row's cooked-image slot, processAmt+1, which is
		// found through ItemInput from SetProcess.
		coastalAddon.transform.SetParent (Initial.processImages[processAmt + 1].gameObject.transform);

		coastalAddon.transform.localScale = new Vector3 (1, 1, 1);

		GameObject arrowOne = coastalAddonObject[coastalAddonObject.Length - 1];
		arrowOne.transform.SetParent (Initial.processImages[processAmt + 1].gameObject.transform);
		arrowOne.transform.localScale = new Vector3(1, 1, 1);

		// Combo items raise both the arrow and the add-on by 30 units.
		if (obj.isComboitem)
		{
			arrowOne.transform.localPosition = new Vector3 (40, 30, 0);
			coastalAddon.transform.localPosition = new Vector3(75, 30, 0);

		}
		else
		{
			arrowOne.transform.localPosition = new Vector3(40, 0, 0);
			coastalAddon.transform.localPosition = new Vector3(75, 0, 0);

		}


		coastalAddon.SetActive(true);
		arrowOne.SetActive(true);

	}

	public void deactivateCoastalTopping()
	{
		foreach (GameObject coastalAddon in coastalAddonObject)
		{
			coastalAddon.SetActive(false);
		}
	}

	public void SetDependentItem(meItem dependentItem,int idtoFollow){

		Debug.Log (dependentItem.rawItemName);
		int processAmt = dependentItem.processIds.Length;

		Dependent.processImages [0].sprite = Sprite.Create (dependentItem.getRawItemTexture(), new Rect (0, 0, 128, 128), Vector2.one * 0.5f);

		//set option for dependent...

		for (int i = 1; i <= 4; i++) {
			// Shows every dependent step except the last one, because that step is shared with the
			// main item and already ends the Initial row. Example: dependent steps [4,5] show only
			// 4.
			if (i <= processAmt-1 ) {
				Dependent.processImages [i].sprite = meLevelController.instance.getProcessSprite(dependentItem.processIds [i - 1]) ;
				Dependent.processImages [i].gameObject.SetActive (true);
				Dependent.processIcons [i].sprite = GetArrow ();
				Dependent.processIcons [i - 1].gameObject.SetActive (true);
			} else {
				Dependent.processIcons [i - 1].gameObject.SetActive (false);
				Dependent.processImages [i].gameObject.SetActive (false);

			}
		}

		Dependent.Show ();

		SetFinalOutCome (idtoFollow);


	}

	void SetPositions()
	{
		Combinedroot.transform.position = new Vector3 (ArrowTop.transform.position.x, Combinedroot.transform.position.y, Combinedroot.transform.position.z);

	}

	void GetCenterPoint()
	{
		float imageOrignX=0.0f,dependentMovedX=0.0f,centerPoint=0.0f;

		//get initial x position
		imageOrignX = Initial.processImages[0].gameObject.transform.position.x;

		// Without a dependent, centerPoint stays 0. Otherwise it is the sum of the world x of the
		// Initial row's first image and the Combined row's result image.
		if (Dependent.root.activeSelf == true)
		{
			dependentMovedX = Combined.processImages[2].gameObject.transform.position.x;
			centerPoint = imageOrignX + dependentMovedX;
		}

		if (id == 1)
		{
			UIRoot.root.popups.foodProcess.Order1Diff = centerPoint;
		}
		else
		{
			UIRoot.root.popups.foodProcess.Order2Diff = centerPoint;

		}

	}

	public void SetFinalOutCome(int idtoFollowFrom)
	{

		bool ischatSouthern=false;
		int processAmt = ItemInput.processIds.Length;

		InvokeRealTime ("SetPositions", 0.1f);

		// Copies up to three of this item's steps, starting at idtoFollowFrom, into Combined slots
		// 0-2; slot 0 gets no leading arrow. Example: steps [3,5,7,2] starting from 2 put 7 in
		// slot 0 and 2 in slot 1; index 4 is past the end, so slot 2 is hidden until it is
		// replaced below.
		for (int i = idtoFollowFrom; i <= idtoFollowFrom+2; i++)
		{
			if (i <= processAmt-1 ) {
						

				// settig the chatni...
				if (meGameController.CurrentCusine == EnumCusine.Southern && ItemInput.processIds[i] == 9)
				{
					ischatSouthern = true;
				}


				Combined.processImages [i- idtoFollowFrom].sprite = meLevelController.instance.getProcessSprite(ItemInput.processIds [i]);
				Combined.processImages [i- idtoFollowFrom].gameObject.SetActive (true);
				if (i != idtoFollowFrom) {
					Combined.processIcons [i- idtoFollowFrom].sprite = GetArrow ();
					Combined.processIcons [i- idtoFollowFrom].gameObject.SetActive (true);
				}
			} else {
				if (i != idtoFollowFrom) {
					Combined.processIcons [i - idtoFollowFrom].gameObject.SetActive (false);
				}
				Combined.processImages [i - idtoFollowFrom].gameObject.SetActive (false);
			}
		}
		// Slot 2 always ends up as the equal sign and the cooked image, overriding any step the
		// loop placed there.
		Combined.processIcons [2].sprite = GetEqual ();
		Combined.processIcons [2].gameObject.SetActive (true);
		Combined.processImages [2].sprite = Sprite.Create (ItemInput.getCookedTexture () , new Rect (0, 0, 128, 128), Vector2.one * 0.5f);

		chatniDependent.SetActive (ischatSouthern);
		Combined.processImages [2].gameObject.SetActive (true);
		Combined.Show ();
	}


}
