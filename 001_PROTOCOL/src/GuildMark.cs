/*
 * Adapts the server-side GAME.GUILD_NAME_INFO for display. GUILD_NAME_INFO_CLIENT decodes the
 * guild name once in Set and keeps it. The extension methods work on the raw info and decode
 * szGuildName on every call. Guild-mark drawing picks a texture in this order: the default texture
 * for null or invalid info, the newbie default for newbie guilds, the default again when no image
 * is set, and otherwise an asynchronous web download that falls back to the default if it fails.
 * The private SetTexture overloads apply the chosen texture only to DrawTexture or ItemTexture
 * controls. AgitNPCInfo is a separate holder for a character ID and an NPC type byte.
 */
using UnityEngine;
using UnityForms;
using Teldetec.Memory;
using GAME;

public class GUILD_NAME_INFO_CLIENT
{
    public GAME.GUILD_NAME_INFO m_info = new GAME.GUILD_NAME_INFO();

    /// <summary>
    /// Filled only by Set, so call Set again whenever szGuildName changes; GetUIGuildName never
    /// re-reads szGuildName.
    /// </summary>
    public string m_strGuildName = string.Empty;

    public GUILD_NAME_INFO_CLIENT()
    {
    }

    public void Set(GAME.GUILD_NAME_INFO info)
    {
        m_info = info;
        m_strGuildName = TKString.NEWString(info.szGuildName);
    }

    public string GetUIGuildName()
    {
        // Invalid info yields an empty string, even if m_strGuildName still holds a name from an
        // earlier Set.
        if (false == m_info.IsValid())
            return string.Empty;

        if (m_info.bIsGuildWar)
        {
            // During a guild war the name gets the colour tag returned for text key "1401" as a
            // prefix; otherwise it is returned unchanged.
            return string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor("1401"), m_strGuildName);
        }
        else
        {
            return m_strGuildName;
        }
    }

    public void SetGuildMark(DrawTexture dtMark)
    {
        // Goes through the extension method, which handles a null or invalid m_info by showing the
        // default mark.
        m_info.SetGuildMark(dtMark);
    }
}

public static class GUILD_NAME_INFO_EXTENSION
{

    /// <summary>
    /// 내 길드의 GUILD_NAME_INFO 인지 확인합니다.
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public static bool IsMyGuild(this GAME.GUILD_NAME_INFO info)
    {
        // Null or invalid info is never treated as the player's guild, whatever its i64GuildID
        // holds.
        if (null == info || false == info.IsValid())
            return false;

        if (info.i64GuildID == NrTSingleton<NewGuildManager>.Instance.GetGuildID())
            return true;

        return false;
    }

    /// <summary>
    /// 길드명을 반환(UseColorString 적용됨)
    /// </summary>
    public static string GetUIGuildName(this GAME.GUILD_NAME_INFO info)
    {
        if (null == info || false == info.IsValid())
            return string.Empty;

        if (info.bIsGuildWar)
        {
            // Builds the same string as GUILD_NAME_INFO_CLIENT.GetUIGuildName, but decodes
            // szGuildName again on every call.
            return string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor("1401"), TKString.NEWString(info.szGuildName));
        }
        else
        {
            return TKString.NEWString(info.szGuildName);
        }
    }

	/// <summary>
	/// 길드명
	/// </summary>
	public static string GetGuildName(this GAME.GUILD_NAME_INFO info)
	{
		return TKString.NEWString(info.szGuildName);
	}

    public static GUILD_NAME_INFO_CLIENT GetGuildNameInfoClient(this GAME.GUILD_NAME_INFO info)
    {
        // Creates a new wrapper on each call; nothing is cached or shared between calls.
        GUILD_NAME_INFO_CLIENT client = new GUILD_NAME_INFO_CLIENT();
        client.Set(info);
        return client;
    }

	/// <summary>
	/// 길드마크 텍스쳐를 표시
	/// info가 null 또는 길드가 없으면 기본마크를 표시
	/// </summary>
	public static void SetGuildMark(this GAME.GUILD_NAME_INFO info, object objGuildMark)
    {
        // There is no control to draw into, so no texture is applied and no download is requested.
        if(null == objGuildMark)
            return;

        // info가 없으면 기본이미지를..
        if(null == info || false == info.IsValid())
        {
            SetTexture(NrTSingleton<NewGuildManager>.Instance.GetGuildDefaultTexture(), objGuildMark);
            return;
        }

        // Checked before bIsSetImg, so a newbie guild shows the newbie default even when it has
        // its own image.
        if(info.bIsNewbieGuild)
        {
            SetTexture(NrTSingleton<NewGuildManager>.Instance.GetGuildDefaultTexture_NewBieGuild(), objGuildMark);
            return;
        }

        if(false == info.bIsSetImg)
        {
            SetTexture(NrTSingleton<NewGuildManager>.Instance.GetGuildDefaultTexture(), objGuildMark);
        }
        else
        {
            string url = NrTSingleton<NkCharManager>.Instance.GetGuildPortraitURL(info.i64GuildID);
            // The request is asynchronous. objGuildMark travels as the state object and comes back
            // as _param, so the downloaded texture lands on the same control. Nothing is applied
            // here before the reply arrives.
            WebFileCache.RequestImageWebFile(url, ReqWebGuildImageCallback, objGuildMark);
        }
    }

    static private void ReqWebGuildImageCallback(Texture2D txtr, object _param)
    {
        // A null texture from the web cache falls back to the default guild texture.
        if (txtr == null)
        {
            SetTexture(NrTSingleton<NewGuildManager>.Instance.GetGuildDefaultTexture(), _param);
        }
        else
        {
            SetTexture(txtr, _param);
        }
    }

    static private void SetTexture(Texture2D txtr, object param)
    {
        // Only DrawTexture and ItemTexture are handled; a control of any other type is left
        // unchanged without error.
        var img = param as DrawTexture;
        if(null != img)
        {
            ((AutoSpriteControlBase)img).SetTexture((Texture)txtr);
            return;
        }

        var item = param as ItemTexture;
        if (null != item)
        {
            ((AutoSpriteControlBase)item).SetTexture((Texture)txtr);
            return;
        }
    }

    /// <summary>
    /// Same dispatch as the Texture2D overload, used for the default-texture loaders returned by
    /// NewGuildManager.
    /// </summary>
    static private void SetTexture(UIBaseInfoLoader txtr, object param)
    {
        var img = param as DrawTexture;
        if (null != img)
        {
            ((AutoSpriteControlBase)img).SetTexture(txtr);
            return;
        }

        var item = param as ItemTexture;
        if (null != item)
        {
            ((AutoSpriteControlBase)item).SetTexture(txtr);
            return;
        }
    }
}
///--------------------------------------------------------------------------
public class AgitNPCInfo
{
    //NPC 공통
    int m_i32CharID;          //캐릭터ID
    /// <summary>
    /// Plain holder: the setters store values as given, with no range or validity checks.
    /// </summary>
    byte m_iNPCType;           //NPC 타입
    public AgitNPCInfo()
    {

    }

    public void SetCharID(int i32CharID)
    {
        m_i32CharID = i32CharID;
    }

    public int GetCharID()
    {
        return m_i32CharID;
    }

    public void SetNPCType(byte iNPCType)
    {
        m_iNPCType = iNPCType;
    }

    public byte GetNPCType()
    {
        return m_iNPCType;
    }
}
