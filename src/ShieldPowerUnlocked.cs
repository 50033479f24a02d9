/// <summary>
/// Stands for the Shield power and gets its stored unlock flag and level check from PowerUnlocked.
/// </summary>
public class ShieldPowerUnlocked : PowerUnlocked
{
}
