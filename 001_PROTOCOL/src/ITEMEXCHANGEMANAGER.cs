/*
 * Groups item exchange rows by their source item unique, so each key holds a list of that item's
 * exchange rows in load order. SetItemExchangeData appends rows as the table loader reads them.
 * The getters return a whole list, test for a key, or pick one row by the item it results in.
 */
using System.Collections.Generic;
using UnityEngine;

public class ITEMEXCHANGEMANAGER : NrTSingleton<ITEMEXCHANGEMANAGER>
{
    private Dictionary<int/*ItemUnique*/, List<ITEMEXCHANGE>> /*ItemExchangeData*/ mDic_ItemExchangeData;
    
    private byte m_byMythItemEvolutionLimit;
    private byte m_byLegendItemEvolutionLimit;

    private ITEMEXCHANGEMANAGER()
    {
        this.mDic_ItemExchangeData = new Dictionary<int,List<ITEMEXCHANGE>>();
    }

    public bool SetItemExchangeData( ITEMEXCHANGE  ItemExchangeData )
    {
        if( null == mDic_ItemExchangeData )
        {
            mDic_ItemExchangeData = new Dictionary<int, List<ITEMEXCHANGE>>();
        }

        // A new key gets a fresh list holding this row; an existing key appends, so several rows
        // may share one item unique.
        if( !mDic_ItemExchangeData.ContainsKey( ItemExchangeData.nItemUnique ) )
        {
            mDic_ItemExchangeData[ItemExchangeData.nItemUnique] = new List<ITEMEXCHANGE>();
            mDic_ItemExchangeData[ItemExchangeData.nItemUnique].Add(ItemExchangeData);
            return true;
        }

        if( null == mDic_ItemExchangeData[ItemExchangeData.nItemUnique] )
        {
            mDic_ItemExchangeData[ItemExchangeData.nItemUnique] = new List<ITEMEXCHANGE>();
        }

        mDic_ItemExchangeData[ItemExchangeData.nItemUnique].Add(ItemExchangeData);
        return true;
    }

    public List<ITEMEXCHANGE> GetItemExchangeList(int ItemUnique)
    {
        if (mDic_ItemExchangeData.ContainsKey(ItemUnique) && null != mDic_ItemExchangeData[ItemUnique])
        {
            return mDic_ItemExchangeData[ItemUnique];
        }
        return null;
    }

    /// <summary>
    /// True once any row has been stored for the item, even if its list was later replaced.
    /// </summary>
    public bool IsItemExchangeData(int ItemUnique)
    {
        if (null == mDic_ItemExchangeData)
            return false;

        if (mDic_ItemExchangeData.ContainsKey(ItemUnique))
        {
            return true;
        }

        return false;
    }

    public ITEMEXCHANGE GetItemExchangeData(int ItemUnique, int RewardItemUnique)
    {
        if (null == mDic_ItemExchangeData)
            return null;

        if (!mDic_ItemExchangeData.ContainsKey(ItemUnique))
            return null;

        if (null == mDic_ItemExchangeData[ItemUnique])
        {
            return null;
        }

        // Returns the first row in load order whose result item matches; null when the item, its
        // list or a matching row is absent.
        foreach (ITEMEXCHANGE data in mDic_ItemExchangeData[ItemUnique])
        {
            if (RewardItemUnique == data.nResult_ItemUnique)
                return data;
        }

        return null;
    }
}
