/// <summary>
/// 하위에 연결된 GameObject모두 활성화 하는 스크립트
/// </summary>
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ties the active state of the listed objects to whether this component is enabled.
/// </summary>
public class NmActiveGameObject : MonoBehaviour
{

    /// <summary>
    /// Null entries are skipped when activating and when deactivating.
    /// </summary>
    public List<GameObject> GameObjectList = new List<GameObject>();


    void OnEnable()
    {
        foreach (var Obj in GameObjectList)
        {
            if (Obj != null)
                Obj.SetActive(true);
        }
    }


    /// <summary>
    /// Deactivates every listed object, including ones that were activated elsewhere.
    /// </summary>
    void OnDisable()
    {
        foreach (var Obj in GameObjectList)
        {
            if (Obj != null)
                Obj.SetActive(false);
        }
    }
}
