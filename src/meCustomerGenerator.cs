/*
 * Seats the level's customers one by one, each with a random dish or combo and sometimes a drink,
 * and keeps the list of seated customers that the kitchen stations query. OnStart collects the
 * table seats. OnInGame resets the counters and starts seating. Each seat then chains the next one
 * after spawnDelay while another seat is free. When the chain stops, every customer who leaves
 * restarts it, until the level's quota has been seated. The static customer list feeds isOrdered,
 * isComboOrdered, getOrderFoods and the combo check, so stations can see which orders are still
 * open. Tutorials seat customers through InitCustomer, which uses neither the quota nor the chain.
 */
using UnityEngine;
using System.Collections.Generic;

// Seats customers with orders from the level's dishes and keeps the level's customer counters.
public class meCustomerGenerator : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened generator.
	/// </summary>
	public static meCustomerGenerator CGenerator;
	/// <summary>
	/// Static, so it outlives any one generator. It holds every GameObject that Seat created until
	/// ClearCustomers or RemoveActiveCustomer drops it, and destroyed entries can linger as null,
	/// which every query here skips.
	/// </summary>
	static List<GameObject> activeCustomers = new List<GameObject>();

	public GameObject[] customerPrefabs;
	/// <summary>
	/// Rebuilt by OnStart. A seat's index in this array also picks the matching entry of the
	/// kitchen's customerSeatsSpace in Seat.
	/// </summary>
	public meSeat[] seats = new meSeat[0];
	public float firstCustomerDelay = 1f;
	public float spawnDelay = 3f;
	/// <summary>
	/// Chance that a regular customer also asks for a drink, rolled only when DrinkIds offers at
	/// least one.
	/// </summary>
	[Range(0f, 1f)] public float drinkChance = 0.3f;

	public float decorUpgradePercent;
	public float food_CustomerTimeBoostPercentage = 1.5f;
	public float drink_CustomerTimeBoostMultiplier = 1.5f;
	public bool CheckForUrgentCustomer;
	public bool customerGoneAngry;

	public int TotalCustomersApper;
	public int TotalServedCustomers;
	public int TotalServedCustomersWithHighPations;
	public int TotalServedCustomersWithMedPations;
	/// <summary>
	/// Neither list is filled here. Each is only averaged by the GetAverageServeTime methods and
	/// emptied on ResetCounters.
	/// </summary>
	public List<int> customerServeTimeDeltaWithDrink = new List<int>();
	public List<int> customerServeTimeDeltaWODrink = new List<int>();

	/// <summary>
	/// Together with comboID and comboImage, this is written only when isCombinationAvailable finds
	/// a match, so a later failed check leaves the previous match in place; comboID stays -1 until
	/// the first match.
	/// </summary>
	public meFoodItem matchingWithItem;
	int comboID = -1;
	Texture2D comboImage;

	/// <summary>
	/// True from OnInGame until OnGameOver; it gates both SeatNextCustomer and the reseating after
	/// a customer leaves.
	/// </summary>
	bool seating;
	/// <summary>
	/// Counts level customers seated since ResetCounters; customers from InitCustomer are not
	/// counted.
	/// </summary>
	int spawned;
	/// <summary>
	/// The power-up special dish is given to one customer per game only.
	/// </summary>
	bool specialDishAsked;
	/// <summary>
	/// These four fields hold one tutorial order deferred by InitCustomer until the next
	/// onCustomerAppear event; a second deferral overwrites the first.
	/// </summary>
	iObjects pendingOrder;
	bool pendingDrink;
	int pendingDrinkID;
	bool hasPending;

	void Awake()
	{
		CGenerator = this;
	}

	void OnEnable()
	{
		Events.onCustomerDisappear += OnCustomerDisappear;
		Events.onCustomerAppear += OnCustomerAppear;
		Events.onInGame += OnInGame;
		Events.onGameOver += OnGameOver;
	}

	void OnDisable()
	{
		Events.onCustomerDisappear -= OnCustomerDisappear;
		Events.onCustomerAppear -= OnCustomerAppear;
		Events.onInGame -= OnInGame;
		Events.onGameOver -= OnGameOver;
	}

	public int TotalNumberOfCustomerToSpawn
	{
		// Read from the level config on every call, so it always reflects the current level's
		// quota.
		get { return LevelConfigure.getInstance.currentLevel.totalNumberOfCustomersToServe; }
	}

	// Called by the kitchen geometry when a cuisine loads: finds the seats of its customer tables.
	public void OnStart()
	{
		meKitchenControllerBase kc = meSectionGeomatry.geomatry.kitchenController;
		List<meSeat> found = new List<meSeat>();
		// Each customer location gives one seat, taken from its table reference point, and the
		// seat is told which location it belongs to.
		foreach (GameObject l in kc.customerLocations)
		{
			meCustomerLocation loc = l.GetComponent<meCustomerLocation>();
			meSeat seat = loc.tableRefPoint.GetComponent<meSeat>();
			seat.location = loc;
			found.Add(seat);
		}
		seats = found.ToArray();
		// Runs after the new seats are in place, so it frees exactly those seats as well as
		// destroying old customers.
		ClearCustomers();
	}

	void OnInGame()
	{
		// Counters reset first so spawned starts at zero before any seat is filled.
		ResetCounters();
		seating = true;
		UIRoot.root.hud.startTimer((float)LevelConfigure.getInstance.currentLevel.timeForLevel);
		UIRoot.root.hud.ingameHud.SetCustomerCount(TotalNumberOfCustomerToSpawn);
		// Head start fills every free seat at once, up to the quota, with no delay and no SeatNext
		// chain; later seats come only from customers leaving.
		if (mePowerUpController.getInstance.isHeadStart)
		{
			UIRoot.root.hud.StartHeadStart();
			while (SeatNextCustomer()) { }
			return;
		}
		// Invoke is called by method name, so SeatNext must keep that exact name.
		Invoke("SeatNext", firstCustomerDelay);
	}

	void OnGameOver()
	{
		seating = false;
		hasPending = false;
		// Drops any pending SeatNext calls so no customer appears after the game ends; the
		// deferred tutorial order is also discarded above.
		CancelInvoke();
		ClearCustomers();
	}

	void OnCustomerDisappear()
	{
		if (seating)
			Invoke("SeatNext", spawnDelay);
	}

	void OnCustomerAppear()
	{
		// Only acts after InitCustomer has deferred an order, and seats that order once.
		if (!hasPending)
			return;
		hasPending = false;
		Seat(pendingOrder, pendingDrink, pendingDrinkID);
	}

	void ResetCounters()
	{
		spawned = 0;
		specialDishAsked = false;
		customerGoneAngry = false;
		TotalCustomersApper = 0;
		TotalServedCustomers = 0;
		TotalServedCustomersWithHighPations = 0;
		TotalServedCustomersWithMedPations = 0;
		customerServeTimeDeltaWithDrink.Clear();
		customerServeTimeDeltaWODrink.Clear();
	}

	void ClearCustomers()
	{
		// Destroy takes effect later in the frame, but the list and the seats are cleared at once,
		// so queries see no customers straight away.
		foreach (GameObject c in activeCustomers)
			if (c != null)
				Destroy(c);
		activeCustomers.Clear();
		foreach (meSeat s in seats)
		{
			s.isSeatAvailable = true;
			s.SetCustomer(null);
		}
	}

	void SeatNext()
	{
		// The chain goes on only while SeatNextCustomer reports room for another customer;
		// otherwise it stops until a customer leaves.
		if (SeatNextCustomer())
			Invoke("SeatNext", spawnDelay);
	}

	// Seats one level customer if a seat is free; true when another could follow straight away.
	bool SeatNextCustomer()
	{
		if (!seating || spawned >= TotalNumberOfCustomerToSpawn || FreeSeat() == null)
			return false;
		int drinkID = 0;
		bool drink = false;
		// The special dish goes, as a drink with its own id, to the first customer seated while it
		// is offered; everyone after that rolls for a regular drink.
		UIDrinkData special = mePowerUpController.getInstance.GetSpecialDish();
		if (special != null && !specialDishAsked)
		{
			specialDishAsked = true;
			drink = true;
			drinkID = special.id;
		}
		else
		{
			List<int> drinks = DrinkIds();
			// Example: drinkChance 0.3 with two soup ids gives a 30% drink chance, then each soup
			// at 50%.
			if (drinks.Count > 0 && Random.value < drinkChance)
			{
				drink = true;
				drinkID = drinks[Random.Range(0, drinks.Count)];
			}
		}
		// RandomOrder can return null when the level has no dishes or combos, and the customer is
		// then seated with no order sprite.
		Seat(RandomOrder(), drink, drinkID);
		spawned++;
		// The HUD shows customers still to come. Example: quota 5 → after the fifth seat it shows
		// 0 and the method returns false.
		UIRoot.root.hud.ingameHud.SetCustomerCount(TotalNumberOfCustomerToSpawn - spawned);
		return spawned < TotalNumberOfCustomerToSpawn && FreeSeat() != null;
	}

	List<int> DrinkIds()
	{
		List<int> ids = new List<int>();
		int level = LevelConfigure.getInstance.currentLevel.levelNumber;
		// Coastal drinks are the two soup stations at collider indexes 3 and 4, giving drink ids 0
		// and 1. An id counts only when its station activates at or below the current level, and
		// the bound in the loop skips missing stations.
		if (meGameController.CurrentCusine == EnumCusine.Coastal)
		{
			meKitchenControllerBase.StationsColliders[] cols = meSectionGeomatry.geomatry.kitchenController.stationsColliders;
			for (int i = 0; i < 2 && 3 + i < cols.Length; i++)
			{
				meSoupStation soup = cols[3 + i].obj.GetComponent<meSoupStation>();
				if (soup != null && soup.iActiveLvl <= level)
					ids.Add(i);
			}
		}
		else if (meDrinkStation.scriptDrink != null && meDrinkStation.scriptDrink.iActiveLvl <= level)
		{
			ids.Add(0);
		}
		return ids;
	}

	// A dish or combo of the level; the base of a paired dish is never ordered on its own.
	iObjects RandomOrder()
	{
		LevelConfigure lc = LevelConfigure.getInstance;
		// Drops every item that another level item names as its dependentItemID. Example: if item
		// 12 has dependentItemID 7, item 7 is never picked on its own.
		List<meItem> items = lc.levelItems.FindAll(i => !lc.levelItems.Exists(o => o.dependentItemID == i.itemId));
		int count = items.Count + lc.levelCombos.Count;
		if (count == 0)
			return null;
		// Uniform over dishes then combos. Example: 3 dishes and 2 combos → pick 0–2 is a dish,
		// and pick 3 or 4 is combo pick − 3.
		int pick = Random.Range(0, count);
		iObjects order = new iObjects();
		if (pick < items.Count)
		{
			order.item = items[pick];
			order.hasAddOn = order.item.hasAddOn;
			// A Coastal dish with no dependent item gets a random topping from 0 up to the
			// unlocked count inclusive; 0 is plain, and 1 and 2 match the salad and rice station
			// ids.
			if (meGameController.CurrentCusine == EnumCusine.Coastal && order.item.dependentItemID == -1)
				order.coastal_AddOn = Random.Range(0, CoastalAddOnsUnlocked() + 1);
		}
		else
		{
			order.isComboitem = true;
			order.comboItem = lc.levelCombos[pick - items.Count];
			order.hasAddOn = order.comboItem.hasAddOn;
			order.coastal_AddOn = order.comboItem.coastal_AddOn;
		}
		return order;
	}

	static int CoastalAddOnsUnlocked()
	{
		int level = meGameController.CuisineInfo.currentLevel;
		// Uses the cuisine's level, not the LevelConfigure level number: below 8 → 0, level 8 → 1,
		// level 9 and above → 2.
		return level >= 9 ? 2 : (level >= 8 ? 1 : 0);
	}

	meSeat FreeSeat()
	{
		List<meSeat> free = new List<meSeat>();
		foreach (meSeat s in seats)
			if (s.isSeatAvailable && s.getCustomer() == null)
				free.Add(s);
		// In the tutorial the first free seat in array order is always used, so its layout is the
		// same each run; otherwise the seat is random.
		return free.Count > 0 ? free[meGameController.controller.isInGameTutorial() ? 0 : Random.Range(0, free.Count)] : null;
	}

	GameObject CustomerPrefab()
	{
		int level = LevelConfigure.getInstance.currentLevel.levelNumber;
		List<GameObject> fit = new List<GameObject>();
		foreach (GameObject p in customerPrefabs)
			if (p.GetComponent<meCustomer>().indroducedInLevel <= level)
				fit.Add(p);
		if (fit.Count == 0)
			fit.AddRange(customerPrefabs);
		return fit[Random.Range(0, fit.Count)];
	}

	meCustomer Seat(iObjects order, bool wantsDrink, int drinkID)
	{
		meSeat seat = FreeSeat();
		if (seat == null)
			return null;
		GameObject go = Instantiate(CustomerPrefab());
		int index = System.Array.IndexOf(seats, seat);
		GameObject[] spaces = meSectionGeomatry.geomatry.kitchenController.customerSeatsSpace;
		// Falls back to the seat's own transform when there is no matching seat space.
		Transform place = index >= 0 && index < spaces.Length && spaces[index] != null ? spaces[index].transform : seat.transform;
		go.transform.parent = place;
		go.transform.localPosition = Vector3.zero;
		meCustomer c = go.GetComponent<meCustomer>();
		c.currentSeat = seat;
		c.SetTableObjectRef();
		// The order is set before getItemSprite is read for the table; a null order shows no item
		// sprite.
		c.SetItem(order);
		c.SetTableObject(order != null ? c.getItemSprite() : null, wantsDrink, drinkID);
		// Marking the seat taken and listing the customer is what makes FreeSeat skip it and
		// OpenOrders see its order.
		seat.SetCustomer(c);
		seat.isSeatAvailable = false;
		activeCustomers.Add(go);
		return c;
	}

	public void InitCustomer(iObjects order, bool drinktut = false, bool trashtut = false, bool crabSoupTut = false, bool prawnSoupTut = false)
	{
		// Any drink tutorial makes the customer ask for a drink. The prawn soup tutorial uses
		// drink id 1 and all others use 0, the same ids meSoup gives its soups.
		bool drink = drinktut || crabSoupTut || prawnSoupTut;
		int drinkID = prawnSoupTut ? 1 : 0;
		// During the warming-station tutorial the order is held until the next customer-appear
		// event instead of seated now.
		if (meGameController.controller.IsWarmingStationTutorial())
		{
			pendingOrder = order;
			pendingDrink = drink;
			pendingDrinkID = drinkID;
			hasPending = true;
			return;
		}
		// Skips the quota, spawned and seating checks; if no seat is free, Seat returns null and
		// the order is dropped.
		Seat(order, drink, drinkID);
	}

	public static void RemoveActiveCustomer(GameObject customer)
	{
		activeCustomers.Remove(customer);
	}

	static List<iObjects> OpenOrders()
	{
		List<iObjects> orders = new List<iObjects>();
		foreach (GameObject go in activeCustomers)
		{
			if (go == null)
				continue;
			// Customers with no order are left out, so every returned entry has either an item or
			// a combo.
			iObjects o = go.GetComponent<meCustomer>().getItemObject();
			if (o != null)
				orders.Add(o);
		}
		return orders;
	}

	public static bool isOrdered(meItem item)
	{
		// A combo order counts as ordering an item when any of its parts has that item's id.
		return OpenOrders().Exists(o => o.isComboitem
			? System.Array.Exists(o.comboItem.combo, p => p.itemId == item.itemId)
			: o.item.itemId == item.itemId);
	}

	public static bool isComboOrdered(int id)
	{
		return OpenOrders().Exists(o => o.isComboitem && o.comboItem.comboID == id);
	}

	// True when item and a carried dish make a combo a seated customer ordered; remembers the match.
	public bool isCombinationAvailable(meFoodItem item, List<meFoodItem> dishes)
	{
		if (item == null || dishes == null)
			return false;
		foreach (iObjects o in OpenOrders())
		{
			if (!o.isComboitem)
				continue;
			meItem[] parts = o.comboItem.combo;
			// Only the first two combo parts are checked. other is the index of the partner part;
			// example: parts with ids 5 and 9 and a held item 9 → other is 0, so a carried dish
			// with id 5 is looked for.
			int other = parts[0].itemId == item.foodItem.itemId ? 1 : (parts[1].itemId == item.foodItem.itemId ? 0 : -1);
			if (other < 0)
				continue;
			// Excluding item itself stops one dish matching both halves of a combo whose two parts
			// share an id.
			meFoodItem dish = dishes.Find(d => d != item && d.foodItem.itemId == parts[other].itemId);
			if (dish == null)
				continue;
			// The match is kept for getComboID, getComboImage and the caller's use of
			// matchingWithItem.
			matchingWithItem = dish;
			comboID = o.comboItem.comboID;
			comboImage = o.comboItem.comboTexture;
			return true;
		}
		return false;
	}

	public int getComboID()
	{
		return comboID;
	}

	public Texture2D getComboImage()
	{
		return comboImage;
	}

	public List<meFoodItem> getOrderFoods(List<meFoodItem> items, int stationId)
	{
		if (items == null)
			return new List<meFoodItem>();
		List<iObjects> orders = OpenOrders();
		// Returns carried plain dishes that have no topping yet, for which an open non-combo order
		// wants this station's topping. Example: stationId 2 and an order for item 4 with topping
		// 2 → a plain carried item 4 is returned.
		return items.FindAll(f => f.coastal_AddOn == 0
			&& orders.Exists(o => !o.isComboitem && o.coastal_AddOn == stationId && o.item.itemId == f.foodItem.itemId));
	}

	public List<meComboFoodItem> getOrderFoods(List<meComboFoodItem> items, int stationId)
	{
		if (items == null)
			return new List<meComboFoodItem>();
		List<iObjects> orders = OpenOrders();
		// The combo form of the same filter, matched by comboID instead of item id.
		return items.FindAll(c => c.coastalAddonId == 0
			&& orders.Exists(o => o.isComboitem && o.coastal_AddOn == stationId && o.comboItem.comboID == c.comboItem.comboID));
	}

	bool AnyCustomerIn(meCustomer.CustomerState state)
	{
		// Destroyed entries are skipped, so a customer destroyed mid-frame counts as absent.
		return activeCustomers.Exists(go => go != null && go.GetComponent<meCustomer>().customerState == state);
	}

	public bool isCustomerEating()
	{
		return AnyCustomerIn(meCustomer.CustomerState.Eating);
	}

	public bool isCustomerDrinking()
	{
		return AnyCustomerIn(meCustomer.CustomerState.Drinking);
	}

	public int getTotalNumberOfCustomerServed()
	{
		return TotalServedCustomers;
	}

	public int getTotalNumberOfCustomerServedWithHighPations()
	{
		return TotalServedCustomersWithHighPations;
	}

	public int getTotalNumberOfCustomerServedWithMedPations()
	{
		return TotalServedCustomersWithMedPations;
	}

	public int getTotalNumberOfCustomerApperd()
	{
		return TotalCustomersApper;
	}

	static float Average(List<int> times)
	{
		// An empty list averages to 0 instead of dividing by zero; example: 4, 6 and 11 → 7.
		if (times.Count == 0)
			return 0f;
		float sum = 0f;
		foreach (int t in times)
			sum += t;
		return sum / times.Count;
	}

	public float GetAverageServeTimeWithdrinks()
	{
		return Average(customerServeTimeDeltaWithDrink);
	}

	public float GetAverageServeTimeWithoutdrinks()
	{
		return Average(customerServeTimeDeltaWODrink);
	}
}
