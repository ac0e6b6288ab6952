using UnityEngine;

/// <summary>
/// The drawn side of a character: a root GameObject of the engine stand-in with its position. Its shown
/// name, chat text and animation are drawn only, so nothing of them is kept.
/// </summary>
public class Nr3DCharBase
{
	private GameObject m_goRoot;

	public Nr3DCharBase(string strName)
	{
		m_goRoot = new GameObject(strName);
	}

	public GameObject GetRootGameObject()
	{
		return m_goRoot;
	}

	public void SetPosition(Vector3 vPos)
	{
		if (m_goRoot != null)
			m_goRoot.transform.position = vPos;
	}

	public void SetName(string strName)
	{
	}

	public void SetChatText(string strText)
	{
	}

	public void SetAnimation(string strAnimation)
	{
	}

	public void Release()
	{
		if (m_goRoot != null)
		{
			Object.Destroy(m_goRoot);
			m_goRoot = null;
		}
	}
}
