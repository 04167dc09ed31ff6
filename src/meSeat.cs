using UnityEngine;

// A customer table's seat: who sits there and the table location it belongs to.
public class meSeat : MonoBehaviour
{
	public bool isSeatAvailable = true;
	public meCustomerLocation location;
	meCustomer customer;

	void Awake()
	{
		if (location == null)
			location = GetComponentInParent<meCustomerLocation>();
	}

	public meCustomer getCustomer()
	{
		return customer;
	}

	public void SetCustomer(meCustomer c)
	{
		customer = c;
	}
}
