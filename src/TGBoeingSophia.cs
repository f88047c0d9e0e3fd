/// <summary>
/// A wing-animated extra whose On and Off overrides do nothing.
/// </summary>
public class TGBoeingSophia : TGWingAnimated
{
	
	public override void Off(){ }
	
	public override void On(){ }
}
