/// <summary>
/// Stands for the Ghost power and takes its unlock rules from PowerUnlocked, keyed by this class
/// name.
/// </summary>
public class GhostPowerUnlocked : PowerUnlocked
{
}
