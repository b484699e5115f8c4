// The treasure box the cat goes for.
public class Box : Units
{
}
