/// <summary>
/// An extra whose initialisation, On and Off hooks are all empty; other wing-animated extras derive
/// from it.
/// </summary>
public class TGWingAnimated : TGExtra
{
	public override void initExtra() { }

	public override void Off(){ }

	public override void On(){ }
}
