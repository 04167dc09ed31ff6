/// <summary>
/// Holds either a dish or a combo, with isComboitem telling which, plus its add-on.
/// </summary>
public class iObjects
{
	public meItem item;
	public meComboItem comboItem;
	public bool isComboitem;
	public bool hasAddOn;
	public int coastal_AddOn;
}
