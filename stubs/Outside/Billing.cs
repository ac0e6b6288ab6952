// Stands in for the store billing SDKs and the game's managers around them (BillingManager and the
// Google, TStore and NStore billing managers). There is no store: every purchase (BuyProduct) is
// answered unpaid, so no paid purchase waits to be consumed or restored. Only a test's own call,
// setting m_RecoveryItem, makes a paid purchase wait.
using UnityEngine;

public class BillingManager : MonoBehaviour
{
	public enum eBillingManager_Type
	{
		BillingManager_Google,
		BillingManager_TStore,
		BillingManager_NStore,
		BillingManager_IOS
	}

	/// <summary>The store this build sells through.</summary>
	public static eBillingManager_Type eBillingType = eBillingManager_Type.BillingManager_Google;

	/// <summary>
	/// The product id of a paid purchase the store holds until the game consumes it; null when none
	/// waits.
	/// </summary>
	public string m_RecoveryItem;

	protected static GameObject CreateHost<T>(string strName) where T : BillingManager
	{
		GameObject kGo = new GameObject(strName);
		Object.DontDestroyOnLoad(kGo);
		kGo.AddComponent<T>();
		return kGo;
	}

	/// <summary>The store's answer to a purchase: the product id and whether it was paid.</summary>
	public delegate void PurchaseResult(string strProductId, bool bPaid);

	/// <summary>
	/// Opens the store's payment for the product. No store takes payment here: the answer is
	/// unpaid, and no purchase is left waiting.
	/// </summary>
	public void BuyProduct(string strProductId, PurchaseResult kResult)
	{
		Debug.Log("Billing : " + eBillingType + " purchase of " + strProductId + " : not paid");
		kResult(strProductId, false);
	}

	/// <summary>Asks the store for paid purchases the game has not consumed yet.</summary>
	public void CheckRestoreItem()
	{
		if (m_RecoveryItem != null)
		{
			Debug.Log("Billing : paid purchase waits for the game : " + m_RecoveryItem);
		}
	}
}

public class BillingManager_Google : BillingManager
{
	private static GameObject s_kHost;

	public static GameObject Instance
	{
		get
		{
			if (s_kHost == null)
			{
				s_kHost = CreateHost<BillingManager_Google>("BillingManager_Google");
			}
			return s_kHost;
		}
	}

	/// <summary>Consumes the waiting purchase when it is of this product.</summary>
	public void ConsumeProduct(string strProductId)
	{
		if (m_RecoveryItem != null && m_RecoveryItem == strProductId)
		{
			m_RecoveryItem = null;
		}
	}

	/// <summary>Consumes whatever purchase waits.</summary>
	public void ConsumeProduct()
	{
		m_RecoveryItem = null;
	}
}

public class BillingManager_TStore : BillingManager
{
	private static GameObject s_kHost;

	public static GameObject Instance
	{
		get
		{
			if (s_kHost == null)
			{
				s_kHost = CreateHost<BillingManager_TStore>("BillingManager_TStore");
			}
			return s_kHost;
		}
	}

	/// <summary>Drops the finished purchase's data.</summary>
	public void ClearData()
	{
		m_RecoveryItem = null;
	}

	/// <summary>
	/// The store's payment window keeps the item mall from closing until the purchase ends; with no
	/// store there is no such window to release.
	/// </summary>
	public void EnableCloseItemMallDlg()
	{
	}
}

public class BillingManager_NStore : BillingManager
{
	private static GameObject s_kHost;

	public static GameObject Instance
	{
		get
		{
			if (s_kHost == null)
			{
				s_kHost = CreateHost<BillingManager_NStore>("BillingManager_NStore");
			}
			return s_kHost;
		}
	}

	/// <summary>Consumes the waiting purchase.</summary>
	public void Consume()
	{
		m_RecoveryItem = null;
	}
}
