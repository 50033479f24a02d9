/// <summary>
/// Stands for the FireBat power and reuses PowerUnlocked, which saves its unlocked flag under this
/// class name.
/// </summary>
public class FireBatPowerUnlocked : PowerUnlocked
{
}
