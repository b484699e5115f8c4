// The guard that locks onto the cat (entity GardF).
public class GardF : Gard
{
    public bool isLockEnemy;
}
