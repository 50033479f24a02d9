/// <summary>
/// A bug bonus that tracks whether its LeafPower is active, and ends counting both when the power
/// starts and when it ends.
/// </summary>
public class PowerBonus : BugBonus
{
	public LeafPower Power;

	protected bool _Powered;

	protected override void Awake()
	{
		base.Awake();
		Power.OnPowerStart += OnPowerStart;
		Power.OnPowerEnd += OnPowerEnd;
	}

	protected virtual void OnPowerStart()
	{
		_Powered = true;
		EndCounting();
	}

	protected virtual void OnPowerEnd()
	{
		_Powered = false;
		EndCounting();
	}
}
