/// <summary>
/// What can be asked of a character's information object.
/// </summary>
public interface INrCharInfo
{
}
