/// <summary>
/// A non-user character of the world (monster, collectable object or NPC).
/// </summary>
public class NrCharObject : NrCharBase
{
	/// <summary>
	/// Shows the object turning into its monster (drawn only).
	/// </summary>
	public void MakeMonsterAnimation()
	{
		if (m_k3DChar != null)
			m_k3DChar.SetAnimation("make_monster");
	}
}
