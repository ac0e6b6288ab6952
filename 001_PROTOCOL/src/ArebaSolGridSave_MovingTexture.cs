/*
 * Shows a soldier portrait that follows the mouse while dragging, and on left-button release drops
 * that soldier onto whichever grid dialog is open. CreateMovingTexture builds one static
 * GameObject that carries this component and a portrait DrawTexture, and it remembers the soldier.
 * Each Update moves that object to the UI-camera ray origin. On mouse-up, Update passes the
 * soldier and the raycast grid index to SoldierGridSaveDlg and ArenaSolGridSaveDlg, then destroys
 * the object. The turn-drag flag switches the arena drop from placing the soldier to swapping its
 * attack order. All state is static, and CreateMovingTexture refuses to start a second drag while
 * one exists.
 */
using System;
using UnityEngine;
using UnityForms;
using PROTOCOL;

public class ArebaSolGridSave_MovingTexture : MonoBehaviour
{
	private static GameObject m_BaseObject = null;
	private static NkSoldierInfo m_SoldierInfo = null;

	/// <summary>
	/// Runs only on the dragged object. The drop is handled only for mouse button 0, and the drag
	/// ends on release only if one of the two dialogs is open.
	/// </summary>
	public void Update()
	{
		BasePositionSetByMouse();

		if (NkInputManager.GetMouseButtonUp(0))
		{
			SoldierGridSaveDlg cCurform = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
			{
				if (cCurform != null)
				{
					if (cCurform.GetCurrentInfo().AddCurSoldierByPos(m_SoldierInfo, GetBatchGridPosInMouse()))
					{
						cCurform.RefreshCurSoldierBatch();
					}

					DeleteMovingTexture();
				}
			}

			ArenaSolGridSaveDlg cCurform2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_GRID_SAVE_DLG) as ArenaSolGridSaveDlg;
			{
				if (cCurform2 != null)
				{
					if (IsActTurnDrag())
					{
						cCurform2.SwapAttackOrder(m_SoldierInfo);
						SetActTurnDrag(false);
					}
					else 
					{ 
						if (cCurform2.SetArenaSol(m_SoldierInfo, GetBatchGridPosInMouse()))
						{
							cCurform2.UpdateBatchSolData();
						}
					}
					DeleteMovingTexture();
				}
			}
		}
	}

	/// <summary>
	/// Returns a 0-based grid index taken from the name of the first collider hit. The name must
	/// split on '_' into exactly three parts, and the third part is read as a 1-based number; for
	/// example "a_b_3" gives 2. The method returns -1 when nothing is hit, when the part count
	/// differs, or when the third part is not an integer.
	/// </summary>
	private int GetBatchGridPosInMouse()
	{
		RaycastHit hit;
		Ray ray = GetMousePoint();
		float distance = float.PositiveInfinity;

		// A mask of -1 tests every layer.
		int LayerMask = -1;
		int GridIndex = -1;
		if (Physics.Raycast(ray, out hit, distance, LayerMask))
		{
			string[] iStr = hit.collider.name.Split('_');
			if (iStr.Length == 3)
			{
				if (int.TryParse(iStr[2], out GridIndex) == false)
				{
					GridIndex = -1;
				}
				else
				{
					--GridIndex;
				}
			}
			return GridIndex;
		}

		return -1;
	}

	/// <summary>
	/// Clears both statics, so a later CreateMovingTexture can start a new drag; it does nothing
	/// when no drag is active.
	/// </summary>
	public static void DeleteMovingTexture()
	{
		if (m_BaseObject != null)
		{
			DestroyImmediate(m_BaseObject);
			m_BaseObject = null;
		}

		if (m_SoldierInfo != null)
		{
			m_SoldierInfo = null;
		}
	}

	/// <summary>
	/// Uses only the x and y of the UI-camera ray origin, with z forced to 0, and needs
	/// m_BaseObject to be set.
	/// </summary>
	private static void BasePositionSetByMouse()
	{
		m_BaseObject.transform.localPosition = new Vector3(GetMousePoint().origin.x, GetMousePoint().origin.y, 0);
	}

	/// <summary>
	/// Looks up the camera named "UI Camera" on every call; if that object has no Camera, it
	/// returns a default Ray.
	/// </summary>
	public static Ray GetMousePoint()
	{
		Camera uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
		Ray emptyRay = new Ray();

		if (uiCamera != null)
		{
			return uiCamera.ScreenPointToRay(NkInputManager.mousePosition);
		}

		return emptyRay;
	}

	/// <summary>
	/// Leaves state unchanged if a drag already exists or the soldier is null, so at most one
	/// portrait follows the mouse.
	/// </summary>
	public static void CreateMovingTexture(NkSoldierInfo SoldierInfo)
	{
		if (m_BaseObject != null || SoldierInfo == null)
		{
			return;
		}

		// Object Create
		m_BaseObject = new GameObject(SoldierInfo.GetName());

		m_BaseObject.layer = (int)TsLayer.GUI;

		ArebaSolGridSave_MovingTexture cMovingTexture = m_BaseObject.AddComponent<ArebaSolGridSave_MovingTexture>();

		DrawTexture cDrawTexture = m_BaseObject.AddComponent<DrawTexture>();
		cDrawTexture.width = 87;
		cDrawTexture.height = 87;
		cDrawTexture.anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;

		string DisplayPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(SoldierInfo);
		cDrawTexture.SetTexture(eCharImageType.PORTRAIT, SoldierInfo.GetCharKind(), (int)SoldierInfo.GetGrade(), DisplayPath);

		m_SoldierInfo = SoldierInfo;

		// Snaps the new object to the cursor at once instead of waiting for the first Update.
		BasePositionSetByMouse();
	}

	/// <summary>
	/// Returns the list item whose transform is the direct parent of the hit transform, or null
	/// when nothing is hit or the hit object is not a direct child of an item.
	/// </summary>
	public static UIListItemContainer GetHitItem(NewListBox ListBox)
	{
		RaycastHit hit;
		Ray ray = GetMousePoint();

		if (Physics.Raycast(ray, out hit))
		{
			for (int i = 0; i < ListBox.Count; i++)
			{
				if (hit.transform.parent == ListBox.GetItem(i).transform)
				{
					return ListBox.GetItem(i);
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Chooses the drop behaviour in Update; it is reset only after a swap, not after a placement.
	/// </summary>
	private static bool m_IsActTurnDrag = false;
	public static void SetActTurnDrag(bool State)
	{
		m_IsActTurnDrag = State;
	}
	public static bool IsActTurnDrag()
	{
		return m_IsActTurnDrag;
	}
};
