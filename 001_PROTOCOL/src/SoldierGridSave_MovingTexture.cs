/*
 * Drags a soldier portrait across the UI and drops it onto a grid cell. CreateMovingTexture builds
 * one GUI-layer object that carries this component and an 87-by-87 portrait, and keeps the dragged
 * soldier in static fields, so only one drag exists at a time. Each frame, Update keeps the object
 * under the mouse. On left-button release it raycasts to find the cell, passes the soldier and
 * cell to whichever of the two grid-save dialogs is open, refreshes that dialog when the placement
 * is accepted, and destroys the object.
 */
using System;
using UnityEngine;
using UnityForms;

public class SoldierGridSave_MovingTexture : MonoBehaviour
{
	private static GameObject m_BaseObject;

	private static NkSoldierInfo m_SoldierInfo;

	public void Update()
	{
		SoldierGridSave_MovingTexture.BasePositionSetByMouse();
		if (NkInputManager.GetMouseButtonUp(0))
		{
			SoldierGridSaveDlg soldierGridSaveDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
			if (soldierGridSaveDlg != null)
			{
				if (soldierGridSaveDlg.GetCurrentInfo().AddCurSoldierByPos(SoldierGridSave_MovingTexture.m_SoldierInfo, this.GetBatchGridPosInMouse()))
				{
					soldierGridSaveDlg.RefreshCurSoldierBatch();
				}
				this.DeleteMovingTexture();
			}
			ArenaSolGridSaveDlg arenaSolGridSaveDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_GRID_SAVE_DLG) as ArenaSolGridSaveDlg;
			if (arenaSolGridSaveDlg != null)
			{
				if (arenaSolGridSaveDlg.SetArenaSol(SoldierGridSave_MovingTexture.m_SoldierInfo, this.GetBatchGridPosInMouse()))
				{
					arenaSolGridSaveDlg.UpdateBatchSolData();
				}
				this.DeleteMovingTexture();
			}
		}
	}

	/// <summary>
	/// The cell index comes from the hit collider's name. The name must split on underscores into
	/// exactly three parts, and the third part is read as a 1-based number, so a name like a_b_3
	/// gives cell 2. Any other name, or no hit, gives -1. The mask of -1 lets the ray hit every
	/// layer.
	/// </summary>
	private int GetBatchGridPosInMouse()
	{
		RaycastHit raycastHit;
		Ray mousePoint = SoldierGridSave_MovingTexture.GetMousePoint();
		float maxDistance = float.PositiveInfinity;
		int num = -1;
		int result = -1;
		if (Physics.Raycast(mousePoint, out raycastHit, maxDistance, num))
		{
			string[] array = raycastHit.collider.name.Split(new char[]
			{
				'_'
			});
			if (array.Length == 3)
			{
				if (!int.TryParse(array[2], out result))
				{
					result = -1;
				}
				else
				{
					result--;
				}
			}
		}
		return result;
	}

	public void DeleteMovingTexture()
	{
		if (SoldierGridSave_MovingTexture.m_BaseObject != null)
		{
			UnityEngine.Object.DestroyImmediate(SoldierGridSave_MovingTexture.m_BaseObject);
			SoldierGridSave_MovingTexture.m_BaseObject = null;
		}
		if (SoldierGridSave_MovingTexture.m_SoldierInfo != null)
		{
			SoldierGridSave_MovingTexture.m_SoldierInfo = null;
		}
	}

	private static void BasePositionSetByMouse()
	{
		SoldierGridSave_MovingTexture.m_BaseObject.transform.localPosition = new Vector3(SoldierGridSave_MovingTexture.GetMousePoint().origin.x, SoldierGridSave_MovingTexture.GetMousePoint().origin.y, 0f);
	}

	private static Ray GetMousePoint()
	{
		Camera component = GameObject.Find("UI Camera").GetComponent<Camera>();
		Ray result = default(Ray);
		if (component != null)
		{
			result = component.ScreenPointToRay(NkInputManager.mousePosition);
		}
		return result;
	}

	public static void CreateMovingTexture(NkSoldierInfo SoldierInfo)
	{
		// Does nothing while a drag object already exists or when no soldier is given.
		if (SoldierGridSave_MovingTexture.m_BaseObject != null || SoldierInfo == null)
		{
			return;
		}
		SoldierGridSave_MovingTexture.m_BaseObject = new GameObject(SoldierInfo.GetName());
		SoldierGridSave_MovingTexture.m_BaseObject.layer = (int)TsLayer.GUI;
		SoldierGridSave_MovingTexture.m_BaseObject.AddComponent<SoldierGridSave_MovingTexture>();
		DrawTexture drawTexture = SoldierGridSave_MovingTexture.m_BaseObject.AddComponent<DrawTexture>();
		drawTexture.width = 87f;
		drawTexture.height = 87f;
		drawTexture.anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
		string costumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(SoldierInfo);
		drawTexture.SetTexture(eCharImageType.SMALL, SoldierInfo.GetCharKind(), (int)SoldierInfo.GetGrade(), costumePortraitPath);
		SoldierGridSave_MovingTexture.m_SoldierInfo = SoldierInfo;
		SoldierGridSave_MovingTexture.BasePositionSetByMouse();
	}
}
