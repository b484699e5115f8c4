/// <summary>
/// Gard subclass that adds an isLockEnemy flag.
/// </summary>
public class GardF : Gard
{
	public bool isLockEnemy;
}
