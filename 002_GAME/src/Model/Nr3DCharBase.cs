using UnityEngine;

/// <summary>
/// The drawn side of a character: a root GameObject of the engine stand-in with its position, shown
/// name, chat text and animation name. Nothing here feeds back into the game state.
/// </summary>
public class Nr3DCharBase
{
	private GameObject m_goRoot;
	private string m_strName = string.Empty;
	private string m_strChatText = string.Empty;
	private string m_strAnimation = string.Empty;

	public Nr3DCharBase(string strName)
	{
		m_goRoot = new GameObject(strName);
		m_strName = strName;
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
		m_strName = strName;
	}

	public void SetChatText(string strText)
	{
		m_strChatText = strText;
	}

	public void SetAnimation(string strAnimation)
	{
		m_strAnimation = strAnimation;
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
