/// <summary>
/// Stands for the Echo power and inherits all unlock logic from PowerUnlocked, which stores its
/// unlocked flag under this class name.
/// </summary>
public class EchoPowerUnlocked : PowerUnlocked
{
}
