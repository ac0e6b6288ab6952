/*
 * Drags a soldier portrait for the grid save dialog. CreateMovingTexture builds one GUI-layer
 * object holding this component and an 87×87 portrait texture, and stores the soldier in static
 * fields. Update then moves it to the cursor every frame. On left mouse release, a ray from the UI
 * camera decides whether the drop landed on a grid slot, a waiting-list entry or nothing. The
 * result goes to SetGridSol, SetWaitSol or DeleteSol, and the object is destroyed. Because the
 * state is static, only one drag exists at a time.
 */
using System;
using UnityEngine;

public class NewColosseumSolGridSaveClickTexture : MonoBehaviour
{	
	private enum eCONSTANT_TYPE
	{
		TEXTURE_WIDTH	= 87,
		TEXTURE_HEIGHT	= 87
	};

	private enum eHIT_TYPE
	{
		NONE,
		GRID,
		LIST
	};

	/// <summary>
	/// Shared by all instances. A non-null m_BaseObject marks a drag in progress and blocks
	/// CreateMovingTexture from starting another.
	/// </summary>
	private static NewColosseumSoldierInfo	m_ClickColoSolInfo;
	private static GameObject m_BaseObject = null;

	public void Update()
	{
		BasePositionSetByMouse();

		if (NkInputManager.GetMouseButtonUp(0) == false)
			return;

		NewColosseumSolGridSaveDlg GridSaveForm
			 = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUM_SOLGRIDSAVE_DLG) as NewColosseumSolGridSaveDlg;

		// If the dialog is not open, nothing is forwarded and the texture is simply removed.
		if (AvaliableManager.IsNullptr(GridSaveForm) == false)
		{
			if (AvaliableManager.IsNullptr(m_ClickColoSolInfo) == true)
			{
				DeleteMovingTexture();
				return;
			}

			Transform HitTransform = GetHitTransform(); 

			if (null != HitTransform)
			{
				eHIT_TYPE HitType = GetHitTransformType(HitTransform);

				switch (HitType)
				{
					case eHIT_TYPE.GRID:
						{
							// May be -1 or 0 when the object name does not fit the expected
							// pattern; the value is passed on unchecked.
							int i32GridPosition = GetGridPosition(HitTransform);
							GridSaveForm.SetGridSol(i32GridPosition, m_ClickColoSolInfo);
						}
						break;

					case eHIT_TYPE.LIST:
						{
							GridSaveForm.SetWaitSol(HitTransform.parent, m_ClickColoSolInfo);
						}
						break;

					default:
						{
							GridSaveForm.DeleteSol(m_ClickColoSolInfo);
						}
						break;
				}
			}
			else
			{
				// A release that hits no collider removes the soldier from the dialog.
				GridSaveForm.DeleteSol(m_ClickColoSolInfo);
			}
		}

		// Runs on every release, whatever the outcome, so the drag always ends here.
		DeleteMovingTexture();
	}

	public static void CreateMovingTexture(NewColosseumSoldierInfo ColoSolInfo )
	{
		if (null != m_BaseObject)
			return;

		if( AvaliableManager.IsNullptr( ColoSolInfo ) == true )
			return;
		if (ColoSolInfo.IsValid()==false)
			return;

		m_BaseObject = new GameObject( ColoSolInfo.SoldierInfo.GetName() );
		// Layer 변경
		m_BaseObject.layer = (int)TsLayer.GUI;

		// The new object's own copy of this component is what runs Update for the drag.
		m_BaseObject.AddComponent<NewColosseumSolGridSaveClickTexture>();
		UnityForms.DrawTexture texture = m_BaseObject.AddComponent<UnityForms.DrawTexture>();
		texture.width	= (int)eCONSTANT_TYPE.TEXTURE_WIDTH;
		texture.height	= (int)eCONSTANT_TYPE.TEXTURE_HEIGHT;
		texture.anchor	= SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;

		string szPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(ColoSolInfo.SoldierInfo);
		texture.SetTexture(UnityForms.eCharImageType.SMALL,
							ColoSolInfo.SoldierInfo.GetCharKind(),
							(int)ColoSolInfo.SoldierInfo.GetGrade(),
							szPath);

		m_ClickColoSolInfo = ColoSolInfo;
		// Placed at the cursor immediately, so the portrait does not appear at the origin before
		// the first Update.
		BasePositionSetByMouse();
	}

	private static bool IsGridItem(Transform Obj)
	{
		// Matched by name only: any object whose name contains "GridBG" or "Face" counts as a grid
		// slot.
		if (Obj.name.Contains("GridBG")
			|| Obj.name.Contains("Face"))
		{	//그리드 이미지..
			return true;
		}
		return false;
	}

	private static bool IsListItem(Transform Obj)
	{
		// A list entry is recognised by its great-grandparent's name, so the hit object must have
		// three levels of parents.
		if (null == Obj.parent
			|| null == Obj.parent.parent
			|| null == Obj.parent.parent.parent)
		{	// 부모관계가 덜되있음.
			return false;
		}

		return Obj.parent.parent.parent.name.Contains("WaitSolList");
	}

	private static Ray GetMouseRay()
	{
		// UI Camera로 되어있음.
		Camera uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();

		// If the found object has no Camera, a default Ray is returned.
		Ray ray = new Ray();
		if(null != uiCamera)
		{
			ray = uiCamera.ScreenPointToRay(NkInputManager.mousePosition);
		}
		return ray;
	}

	private static int GetGridPosition(Transform Obj)
	{
		int i32Position = -1;

		if(false == IsGridItem(Obj))
			return i32Position;

		// A name split into exactly three parts with "3" last gives slot 2, since slots are
		// zero-based. Any other part count gives -1. If the third part does not parse, TryParse
		// leaves 0, so 0 is returned.
		string[] ClickTextures = Obj.name.Split('_');
		if (3 == ClickTextures.Length)
		{
			if (int.TryParse(ClickTextures[2], out i32Position))
				--i32Position;
		}

		return i32Position;
	}

	private static Transform GetHitTransform()
	{
		RaycastHit hitInfo;
		Ray ray = GetMouseRay();

		// Uses the first collider hit along the ray, with no distance or layer limit.
		if (Physics.Raycast(ray, out hitInfo))
		{
			return hitInfo.transform;
		}

		return null;
	}

	private static eHIT_TYPE GetHitTransformType( Transform HitTransform )
	{
		if (null == HitTransform)
			return eHIT_TYPE.NONE;

		// The grid check runs before the list check, so an object that matches both counts as a
		// grid slot.
		if ( IsGridItem(HitTransform) == true )
			return eHIT_TYPE.GRID;

		if( IsListItem(HitTransform) == true)
			return eHIT_TYPE.LIST;

		return eHIT_TYPE.NONE;
	}

	private static void BasePositionSetByMouse()
	{
		Vector3 vStartPosition = GetMouseRay().origin;
		// Only x and y follow the ray origin; z is pinned to 0.
		m_BaseObject.transform.localPosition = new Vector3(vStartPosition.x, vStartPosition.y, 0.0F);
	}

	private static void DeleteMovingTexture()
	{
		if (false == AvaliableManager.IsNullptr(m_BaseObject))
		{
			// Destroyed at once, along with this component. Both statics are then reset so a new
			// drag can start.
			GameObject.DestroyImmediate(m_BaseObject);
			m_BaseObject = null;
		}

		if (false == AvaliableManager.IsNullptr(m_ClickColoSolInfo))
		{
			m_ClickColoSolInfo = null;
		}
	}
}
