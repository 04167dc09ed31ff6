/// <summary>
/// Each static property builds a new Msg wrapping fixed notification text, read through Value. The
/// constructor is private, so instances come only from these properties, and each read gets a fresh
/// object.
/// </summary>
public class Msg {

	private Msg(string value)
	{
		Value = value;
	}

	public string Value { set; get; }

	public static Msg msg_supplies_full {
		get { return new Msg("Your supplies are full and customers are waiting! Play Masala Express now!"); }
	}
	
	public static Msg msg_daysinactivity {
		get { return new Msg("The customers are rushing in and Priya needs your help. Get back in the game now!"); }
	}

	public static Msg msg_claim_avaliable
	{
		get { return new Msg("Rewards are waiting to be claimed, Hurry!"); }
	}

	public static Msg msg_dailyTask_avaliable
	{
		get { return new Msg("New tasks are available!"); }
	}

}
