/*
 * A drink object that keeps its starting local position. SetDrinkData takes its id from the
 * kitchen's drink data and shows the data's icon only for special drinks.
 */
using UnityEngine;

public class meDrink : MonoBehaviour
{
	public bool isSpecialDrink;
	public int pid;
	public Vector3 position;

	void Start()
	{
		position = transform.localPosition;
	}

	public void SetDrinkData(int id)
	{
		pid = id;
		UIDrinkData data = meSectionGeomatry.geomatry.kitchenController.getDrinkDataForID(id);
		isSpecialDrink = data.isSpecialDrink;
		if (isSpecialDrink)
		{
			GetComponent<SpriteRenderer>().sprite = data.showIcon;
		}
	}
}
