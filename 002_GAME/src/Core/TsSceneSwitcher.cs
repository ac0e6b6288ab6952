using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loaded scenes (world, battle, lobby...): each has a root object holding its map objects;
/// one of them is switched on at a time.
/// </summary>
public class TsSceneSwitcher : NrTSingleton<TsSceneSwitcher>
{
	public enum ESceneType
	{
		WorldScene,
		BattleScene,
		LobbyScene,
		SoldierBatchScene,
		WeddingRoom
	}

	private readonly Dictionary<ESceneType, GameObject> m_kRoots = new Dictionary<ESceneType, GameObject>();
	private ESceneType m_eCurrentSceneType = ESceneType.WorldScene;

	private TsSceneSwitcher()
	{
	}

	public ESceneType CurrentSceneType
	{
		get { return m_eCurrentSceneType; }
	}

	/// <summary>The scene's root as loaded, or null when it is not loaded.</summary>
	public GameObject _GetBundle_RootSceneGO(ESceneType eType)
	{
		GameObject goRoot;
		return m_kRoots.TryGetValue(eType, out goRoot) ? goRoot : null;
	}

	/// <summary>The scene's root, made when the scene has none yet.</summary>
	public GameObject _GetSwitchData_RootSceneGO(ESceneType eType)
	{
		GameObject goRoot = _GetBundle_RootSceneGO(eType);
		if (goRoot == null)
		{
			goRoot = new GameObject(eType.ToString());
			goRoot.SetActive(eType == m_eCurrentSceneType);
			m_kRoots[eType] = goRoot;
		}
		return goRoot;
	}

	/// <summary>Gathers the scene's map objects under its root, shown or hidden.</summary>
	public void CollectAllMapGameObjects(ESceneType eType, bool bActive)
	{
		_GetSwitchData_RootSceneGO(eType).SetActive(bActive);
	}

	/// <summary>Shows the scene and hides the others.</summary>
	public void Switch(ESceneType eType)
	{
		m_eCurrentSceneType = eType;
		_GetSwitchData_RootSceneGO(eType);
		foreach (KeyValuePair<ESceneType, GameObject> kPair in m_kRoots)
		{
			kPair.Value.SetActive(kPair.Key == eType);
		}
	}

	public void DeleteScene(ESceneType eType)
	{
		GameObject goRoot = _GetBundle_RootSceneGO(eType);
		if (goRoot != null)
		{
			Object.Destroy(goRoot);
			m_kRoots.Remove(eType);
		}
	}

	public void ClearAllScene()
	{
		foreach (GameObject goRoot in m_kRoots.Values)
		{
			Object.Destroy(goRoot);
		}
		m_kRoots.Clear();
	}
}
