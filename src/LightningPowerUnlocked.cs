/// <summary>
/// Stands for the Lightning power and inherits the level-based unlock logic of PowerUnlocked, keyed
/// by this class name.
/// </summary>
public class LightningPowerUnlocked : PowerUnlocked
{
}
