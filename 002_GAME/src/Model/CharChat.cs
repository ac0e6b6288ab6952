/// <summary>
/// A chat line waiting to be shown over a character's head.
/// </summary>
public class CharChat
{
	public NrCharBase Character;
	public string msg = string.Empty;
}
