/*
 * Keeps a fixed table of character slots indexed by char ID, with slot 1 for the own character and
 * other characters placed in the first free slot. Server make infos come in through SetChar:
 * characters far from the own one are parked in m_kReservedChar instead of being built. When such
 * a character is made later, its stored shape info and any instance ATB kept under its CharUnique
 * are applied. Lookups by unique, person ID or kind scan the slots in order and return the match
 * with the lowest ID. Init clears the slots and both reservation maps, and can spare slot 1.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL.GAME;
using UnityEngine;

/// <summary>
/// Holds every character the client knows, by char ID (1 is the own character), together with the
/// own character's data (m_kMyCharInfo) and the account data (m_kCharAccountInfo).
/// </summary>
public class NkCharManager
{
	/// <summary>
	/// Bounds both the slot array and every scan, so IDs run 0 to 299; GetChar returns null for any
	/// ID outside that range.
	/// </summary>
	public const int MAX_CHAR = 300;
	// Other characters farther than this from the own character are kept as reserved make infos.
	public const float RESERVE_DISTANCE = 60f;

	public NrMyCharInfo m_kMyCharInfo = new NrMyCharInfo();
	public NrCharAccountInfo m_kCharAccountInfo = new NrCharAccountInfo();

	private NrCharBase[] m_arChar = new NrCharBase[MAX_CHAR];
	/// <summary>
	/// Keyed by CharUnique; a second far make info for the same unique overwrites the first, and
	/// SetChar removes the entry once the character is really made.
	/// </summary>
	private Dictionary<short, NrReservedCharMakeInfo> m_kReservedChar = new Dictionary<short, NrReservedCharMakeInfo>();
	/// <summary>
	/// Filled by SetIndunATBReservation and read in SetChar; only DelReservedCharMakeInfo or Init
	/// removes an entry.
	/// </summary>
	private Dictionary<short, long> m_kIndunATBReservation = new Dictionary<short, long>();

	private bool m_bInputControl = true;
	private bool m_bCharacterChangeName = false;
	private bool m_bCharacterListSetComplete = false;

	private NkCharManager()
	{
	}

	public static NkCharManager Instance
	{
		get { return NrTSingleton<NkCharManager>.Instance; }
	}

	public bool InputControl
	{
		get { return m_bInputControl; }
		set { m_bInputControl = value; }
	}

	public bool CharacterChangeName
	{
		get { return m_bCharacterChangeName; }
		set { m_bCharacterChangeName = value; }
	}

	public bool CharacterListSetComplete
	{
		get { return m_bCharacterListSetComplete; }
		set { m_bCharacterListSetComplete = value; }
	}

	/// <summary>
	/// Drops every character and reservation. With bMyChar the own character (ID 1) is kept.
	/// </summary>
	public void Init(bool bMyChar)
	{
		for (int i = 0; i < MAX_CHAR; i++)
		{
			// Only index 1 can be spared; index 0 and every other slot is released and cleared.
			if (bMyChar && i == 1)
				continue;
			if (m_arChar[i] != null)
			{
				m_arChar[i].Release();
				m_arChar[i] = null;
			}
		}
		m_kReservedChar.Clear();
		m_kIndunATBReservation.Clear();
		m_bCharacterListSetComplete = false;
		m_bCharacterChangeName = false;
	}

	public NrMyCharInfo GetMyCharInfo()
	{
		return m_kMyCharInfo;
	}

	public NrCharBase GetChar(long nCharID)
	{
		if (nCharID < 0 || nCharID >= MAX_CHAR)
			return null;
		return m_arChar[nCharID];
	}

	public NrCharBase[] Get_Char()
	{
		return m_arChar;
	}

	public NrPersonInfoUser GetCharPersonInfo(long nCharID)
	{
		NrCharBase kChar = GetChar(nCharID);
		if (kChar == null)
			return null;
		// The as cast gives null when the person info is not an NrPersonInfoUser, so the soldier
		// list and soldier lookups below also return null for such a character.
		return kChar.GetPersonInfo() as NrPersonInfoUser;
	}

	public NrSoldierList GetCharSoldierList(long nCharID)
	{
		NrPersonInfoUser kPersonInfo = GetCharPersonInfo(nCharID);
		if (kPersonInfo == null)
			return null;
		return kPersonInfo.GetSoldierList();
	}

	public NkSoldierInfo GetCharSoldierInfo(long nCharID, long i64SolID)
	{
		NrPersonInfoUser kPersonInfo = GetCharPersonInfo(nCharID);
		if (kPersonInfo == null)
			return null;
		return kPersonInfo.GetSoldierInfoFromSolID(i64SolID);
	}

	public string GetCharName()
	{
		NrPersonInfoUser kPersonInfo = GetCharPersonInfo(1);
		if (kPersonInfo == null)
			return string.Empty;
		return kPersonInfo.GetCharName();
	}

	public NrCharBase GetCharByCharUnique(int nCharUnique)
	{
		for (int i = 0; i < MAX_CHAR; i++)
		{
			// The scan runs from ID 0 upward, so the lowest ID wins if two slots share a unique.
			if (m_arChar[i] != null && m_arChar[i].GetCharUnique() == nCharUnique)
				return m_arChar[i];
		}
		return null;
	}

	/// <summary>A PersonID belongs to a user character only (callers cast the result to NrCharUser).</summary>
	public NrCharBase GetCharByPersonID(long i64PersonID)
	{
		for (int i = 0; i < MAX_CHAR; i++)
		{
			// The is test is also false for an empty slot, so no null check is needed before
			// GetPersonID.
			if (m_arChar[i] is NrCharUser && m_arChar[i].GetPersonID() == i64PersonID)
				return m_arChar[i];
		}
		return null;
	}

	public NrCharBase GetCharByCharKind(int nCharKind)
	{
		for (int i = 0; i < MAX_CHAR; i++)
		{
			if (m_arChar[i] != null && m_arChar[i].GetCharKind() == nCharKind)
				return m_arChar[i];
		}
		return null;
	}

	public bool IsMySameCharUnique(short nCharUnique)
	{
		NrCharBase kChar = GetChar(1);
		return kChar != null && kChar.GetCharUnique() == nCharUnique;
	}

	public bool IsCharMoveEnable()
	{
		return m_bInputControl && !m_kMyCharInfo.m_bNoMove;
	}

	/// <summary>
	/// Copies the own character's account values from the game-server load.
	/// </summary>
	public void SetMyChar(PROTOCOL.GAME.GS_LOAD_CHAR_NFY kPacket)
	{
		m_kMyCharInfo.m_PersonID = kPacket.PersonID;
		m_kMyCharInfo.m_kCharMapInfo.MapUnique = kPacket.MapUnique;
		m_kMyCharInfo.m_Money = kPacket.Money;
	}

	public void SetMyChar(GS_WARP_ACK kPacket)
	{
		m_kMyCharInfo.m_nIndunUnique = kPacket.nIndunUnique;
	}

	/// <summary>
	/// Makes (or refreshes) a character from the server's make info. The own person goes to ID 1.
	/// With bReserve, a character far from the own one is only kept as a reserved make info.
	/// Returns the char ID, or 0 when the character was reserved or no ID was free.
	/// </summary>
	public int SetChar(NEW_MAKECHAR_INFO kInfo, bool bReserve, bool bSubChar)
	{
		// A PersonID of 0 never counts as the own person, even when m_PersonID is still 0.
		bool bMyPerson = (kInfo.PersonID != 0 && kInfo.PersonID == m_kMyCharInfo.m_PersonID);
		if (bReserve && !bMyPerson)
		{
			// The distance test needs the own character in slot 1; while it is missing, nothing is
			// reserved and every character is made.
			NrCharBase kMyChar = GetChar(1);
			if (kMyChar != null)
			{
				Vector3 kMyPos = kMyChar.GetPersonInfo().GetCharPos();
				// Example: own character at (0,0,0), other at (50,0,40); the distance is the
				// square root of 4100, about 64.03, which is over 60, so the info is reserved and
				// 0 is returned.
				float fDistance = Vector3.Distance(kMyPos, new Vector3(kInfo.CharPos.x, kInfo.CharPos.y, kInfo.CharPos.z));
				if (fDistance > RESERVE_DISTANCE)
				{
					m_kReservedChar[kInfo.CharUnique] = new NrReservedCharMakeInfo(fDistance, kInfo);
					return 0;
				}
			}
		}
		// A character already known by its unique keeps its ID and object and only gets the new
		// make info, so repeated make infos take no new slot.
		NrCharBase kChar = GetCharByCharUnique(kInfo.CharUnique);
		int nCharID;
		if (kChar != null)
		{
			nCharID = kChar.GetID();
		}
		else
		{
			// The own person always goes to slot 1; others take the first free slot from 2, and 0
			// means the table is full.
			nCharID = bMyPerson ? 1 : GetEmptyCharID(2);
			if (nCharID <= 0)
				return 0;
			kChar = bMyPerson ? new NrCharUser() : CreateChar(kInfo.CharKind);
			m_arChar[nCharID] = kChar;
		}
		kChar.SetMakeCharInfo(nCharID, kInfo);
		NrReservedCharMakeInfo kReserved = null;
		// Shape data gathered through SetReservedCharPartInfo while the character was far is
		// applied now, and the reservation is dropped so a later far make info starts a fresh one.
		if (m_kReservedChar.TryGetValue(kInfo.CharUnique, out kReserved))
		{
			kChar.GetPersonInfo().SetShapeInfo(kReserved.kShapeInfo);
			m_kReservedChar.Remove(kInfo.CharUnique);
		}
		long nATB = 0;
		// The ATB reservation is not removed here, so it is applied again each time a character
		// with this unique is made.
		if (m_kIndunATBReservation.TryGetValue(kInfo.CharUnique, out nATB))
			kChar.SetIndunCharATB(nATB);
		return nCharID;
	}

	/// <summary>
	/// Puts a character of the account's list into a slot. The current one gets ID 1; the others the
	/// next free ID. Returns the char ID.
	/// </summary>
	public int SetChar(PROTOCOL.WORLD.WS_CHARLIST_ACK.NEW_CHARLIST_INFO kInfo, bool bMyCharInfo)
	{
		int nCharID;
		if (bMyCharInfo)
		{
			nCharID = 1;
			NrCharBase kOld = m_arChar[1];
			// A character already in slot 1 moves to the next free ID from 2, and the account's
			// slot mapping follows it, so the current character can take ID 1.
			if (kOld != null)
			{
				int nMoveID = GetEmptyCharID(2);
				m_arChar[nMoveID] = kOld;
				kOld.GetIDInfo().m_nClientID = nMoveID;
				m_kCharAccountInfo.ChangeSlotCharID(1, nMoveID);
			}
		}
		else
		{
			// The search starts at 1, so while slot 1 is empty the first list entry takes it.
			nCharID = GetEmptyCharID(1);
		}
		if (nCharID <= 0)
			return 0;
		NrCharUser kUser = new NrCharUser();
		kUser.SetCharListInfo(nCharID, kInfo);
		m_arChar[nCharID] = kUser;
		m_kCharAccountInfo.AddSlotChar(nCharID);
		return nCharID;
	}

	/// <summary>
	/// Returns 0 when no slot from nStart up is free; since nStart is at least 1, 0 is never a real
	/// result, and callers test for it.
	/// </summary>
	private int GetEmptyCharID(int nStart)
	{
		for (int i = nStart; i < MAX_CHAR; i++)
		{
			if (m_arChar[i] == null)
				return i;
		}
		return 0;
	}

	private NrCharBase CreateChar(int nCharKind)
	{
		// User kinds get an NrCharUser; every other kind gets an NrCharObject.
		if (NrTSingleton<NrCharKindInfoManager>.Instance.IsUserCharKind(nCharKind))
			return new NrCharUser();
		return new NrCharObject();
	}

	public void DeleteChar(int nCharID)
	{
		NrCharBase kChar = GetChar(nCharID);
		if (kChar == null)
			return;
		// The character is released before its slot is cleared, so it is never left in the table
		// after release.
		kChar.Release();
		m_arChar[nCharID] = null;
	}

	public void ReleaseChar(NrCharBase kChar)
	{
		if (kChar == null)
			return;
		// Goes through the character's own ID, so the slot at that ID is the one released and
		// cleared.
		DeleteChar(kChar.GetID());
	}

	public NrReservedCharMakeInfo FindReservedChar(short nCharUnique)
	{
		NrReservedCharMakeInfo kInfo = null;
		m_kReservedChar.TryGetValue(nCharUnique, out kInfo);
		return kInfo;
	}

	public void DelReservedCharMakeInfo(short nCharUnique)
	{
		m_kReservedChar.Remove(nCharUnique);
		m_kIndunATBReservation.Remove(nCharUnique);
	}

	public void SetReservedCharPartInfo(short nCharUnique, int nFaceCharKind, byte nFaceGrade, NrCharPartInfo kPartInfo)
	{
		NrReservedCharMakeInfo kInfo = FindReservedChar(nCharUnique);
		// Without a reservation for the unique the part info is dropped; nothing is created here.
		if (kInfo == null)
			return;
		kInfo.kShapeInfo.nFaceCharKind = nFaceCharKind;
		kInfo.kShapeInfo.nFaceGrade = nFaceGrade;
		kInfo.kShapeInfo.kPartInfo.Set(kPartInfo);
	}

	public void SetIndunATBReservation(short nCharUnique, long nATB)
	{
		m_kIndunATBReservation[nCharUnique] = nATB;
	}

	public void InitChar3DModelAll()
	{
		for (int i = 0; i < MAX_CHAR; i++)
		{
			if (m_arChar[i] != null)
				m_arChar[i].Init3DModel();
		}
	}

	public void RefreshCharName(bool bShow)
	{
		for (int i = 0; i < MAX_CHAR; i++)
		{
			if (m_arChar[i] != null)
				m_arChar[i].RefreshCharName(bShow);
		}
	}

	public void DeleteQuestMonsterEffect()
	{
		for (int i = 0; i < MAX_CHAR; i++)
		{
			if (m_arChar[i] != null)
				m_arChar[i].DeleteQuestMonsterEffect();
		}
	}

	/// <summary>
	/// The own face (representative) soldier.
	/// </summary>
	public NkSoldierInfo GetFaceSoldierInfo()
	{
		NrPersonInfoUser kPersonInfo = GetCharPersonInfo(1);
		if (kPersonInfo == null)
			return null;
		long i64FaceSolID = m_kMyCharInfo.GetFaceSolID();
		NkSoldierInfo kSolInfo = null;
		// A face soldier ID of 0 or less, or one not found among the own soldiers, falls back to
		// the leader soldier.
		if (i64FaceSolID > 0)
			kSolInfo = kPersonInfo.GetSoldierInfoFromSolID(i64FaceSolID);
		if (kSolInfo == null)
			kSolInfo = kPersonInfo.GetLeaderSoldierInfo();
		return kSolInfo;
	}

	public void ResetInjuryCureSolID()
	{
	}

	/// <summary>
	/// True when every friend that can lend a helper soldier has one set.
	/// </summary>
	public bool Is_AllSetHelpSol()
	{
		foreach (USER_FRIEND_INFO kFriend in m_kMyCharInfo.m_kFriendInfo.GetFriendInfoValues())
		{
			// One friend with no helper soldier (0 or less) gives false; an empty friend list
			// gives true.
			if (kFriend.MyHelpSol <= 0)
				return false;
		}
		return true;
	}

	public bool Is_Money(long i64NeedMoney)
	{
		// Having exactly the needed amount is enough: money 500 against a need of 500 is true.
		return m_kMyCharInfo.m_Money >= i64NeedMoney;
	}

	public string GetMythSeasonText()
	{
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1483");
	}

	public string GetUserPortraitURL(long i64PersonID)
	{
		// The web page domain and the person ID form the address, with the ID as the image's file
		// name.
		return string.Format("http://{0}/portrait/user/{1}.png", NrGlobalReference.strWebPageDomain, i64PersonID);
	}

	public string GetGuildPortraitURL(long i64GuildID)
	{
		return string.Format("http://{0}/portrait/guild/{1}.png", NrGlobalReference.strWebPageDomain, i64GuildID);
	}
}
