/*
 * Holds the serialized catalogue of item display records and the player's equipped choices, one
 * item ID per category, saved as JSON under the key theme_save_data. Init subscribes to
 * game-settings updates, indexes the catalogue by clientID and loads the saved choices. It then
 * applies the settings once, wiping the choices whenever the XP system is switched off. The lookup
 * methods read the catalogue or the saved list, and EquipItem and DeleteSaveData change the list
 * and save it straight away. A null saved list means nothing is equipped, and every checker here
 * treats it that way.
 */
using UnityEngine;
using Core.Analytics;
using Core.Utils;
using System.Collections.Generic;
using LanneVik;

public class InventoryItemThemeManager : MonoSingleton<InventoryItemThemeManager> 
{
	//Data
	[SerializeField] private List<InventoryItemAccessor> m_itemsList;
    /// <summary>
    /// Serializable wrapper so JsonUtility, which needs an object at the top level, can store the
    /// list of category/item pairs.
    /// </summary>
    [System.Serializable]
    public class ThemeSaveData
	{
        public List<ThemeObject> m_currentTheme;
	}

    [System.Serializable]
	public class ThemeObject
	{
		/// <summary>
		/// Category code from InventoryItemManager.GetCategoryCode, or the category passed to
		/// EquipItem.
		/// </summary>
		public string catagory;
		/// <summary>
		/// The equipped item's clientID, matched against the catalogue keys.
		/// </summary>
		public string itemID;
	}

    private Dictionary<string, InventoryItemAccessor> m_itemsDict;
	private ThemeSaveData m_saveData;

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Kanga.Utils.KangaEvents.GameSettingsUpdated -= HandleRecievedGameSettings;
    }

	protected override void Init()
	{
        // Subscribed before the first settings check so later updates apply the same rule;
        // OnDestroy removes the handler.
        Kanga.Utils.KangaEvents.GameSettingsUpdated += HandleRecievedGameSettings;
        CreateDictionary();
		
        m_saveData = new ThemeSaveData();
		Load();

        // Runs after Load so that, with the XP system off, freshly loaded choices are deleted and
        // the cleared data is saved.
        HandleRecievedGameSettings();
	}

    void HandleRecievedGameSettings()
    {
        LanneVik.GameSettings gameSettings = Evrario.GameSettingsManager.Instance.GetGameSettings();
        GameSettings.XPSystemSettings xp = gameSettings.xpSystemSettings;
        if ( xp.xpSystemOn == false){
            MonoSingleton<InventoryItemThemeManager>.Instance.DeleteSaveData();
        }
    }

    #region GetItems
    void CreateDictionary()
	{
        // Every catalogue entry's clientID must be unique, because Dictionary.Add throws on a
        // duplicate key.
        m_itemsDict = new Dictionary<string, InventoryItemAccessor>(m_itemsList.Count);
		for (int i = 0; i < m_itemsList.Count; i++)
		{
            m_itemsDict.Add(m_itemsList[i].clientID, m_itemsList[i]);
		}
	}

    /// <summary>
    /// Returns null for a null item or an unknown clientID, so callers must handle a missing
    /// accessor.
    /// </summary>
    public InventoryItemAccessor GetItemInformation(LanneVik.InventoryItem item)
	{
		if(item != null && m_itemsDict.ContainsKey(item.clientID))
		{
			return m_itemsDict[item.clientID];
		}
		return null;
	}

    public InventoryItemAccessor GetItemInformation(string clientID)
    {
        if (m_itemsDict.ContainsKey(clientID))
        {
            return m_itemsDict[clientID];
        }
        return null;
    }

    public List<InventoryItemAccessor> GetAllAccessorsOfCategory(string category)
    {
        List<InventoryItemAccessor> list = new List<InventoryItemAccessor>();
        for (int i = 0; i < m_itemsList.Count; i++)
        {
            if (m_itemsList[i].category == category)
            {
                list.Add(m_itemsList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the serialized list itself, not a copy, so changes made by a caller alter the
    /// catalogue without rebuilding the dictionary.
    /// </summary>
    public List<InventoryItemAccessor> GetAllAccessors()
    {
        return m_itemsList;
    }

	/// <summary>
	/// Returns the first default entry in catalogue order, or null when the category has none.
	/// </summary>
	public InventoryItemAccessor GetDefaultAccessorsOfCategory(string category)
	{
        for (int i = 0; i < m_itemsList.Count; i++)
        {
            if (m_itemsList[i].category == category && m_itemsList[i].isDefault)
			{
				return m_itemsList[i];
			}
		}
		
		return null;
	}
    #endregion

    #region FuncCheckers

    //Checks Through the List to decide if it is the currently equipped item or not
    public bool IsItemEquipped(InventoryItem item)
	{
		// Matches the item ID in any category, so an item recorded under a category other than its
		// own still counts as equipped.
		if (m_saveData.m_currentTheme != null)
		{
            for (int i = 0; i < m_saveData.m_currentTheme.Count; i++)
			{
                if (m_saveData.m_currentTheme[i].itemID == item.clientID)
				{
					return true;
				}
			}
		}
		return false;
	}

    //Checks Through the List to decide if this is the item equipped for the particular category
    public bool IsItemEquipped(InventoryItem item, string catagory)
	{
		if (m_saveData.m_currentTheme != null)
		{
            for (int i = 0; i < m_saveData.m_currentTheme.Count; i++)
			{
                if (m_saveData.m_currentTheme[i].catagory == catagory)
				{
                    if (item.clientID == m_saveData.m_currentTheme[i].itemID)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

    //checks to see if anything is saved as equipped for the item's category.
    public bool IsDataForCategory(InventoryItem item)
    {
        // Derives the category from the item's categoryID, the same way EquipItem does when no
        // category is given.
        string catagory = Evrario.Market.InventoryItemManager.Instance.GetCategoryCode(item.categoryID);
        if (m_saveData.m_currentTheme != null)
        {
            for (int i = 0; i < m_saveData.m_currentTheme.Count; i++)
            {
                if (m_saveData.m_currentTheme[i].catagory == catagory)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //Checks to see if anything is saved as equipped for the named category
    public bool IsDataForCategory(string catagoryName)
    {
        if (m_saveData.m_currentTheme != null)
        {
            for (int i = 0; i < m_saveData.m_currentTheme.Count; i++)
            {
                if (m_saveData.m_currentTheme[i].catagory == catagoryName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //grabs the current equid item accessor or default item accessor in its catagory
    public InventoryItemAccessor GetCurrentlyEquippeditemFromCatagory(string categoryCode)
    {
        InventoryItemAccessor accessor = null;
        if (m_saveData.m_currentTheme != null)
        {
            // There is no break, so if several entries share the category the last one wins. An ID
            // missing from the catalogue leaves accessor null, which falls back to the category's
            // default; the result is null if there is none.
            for (int i = 0; i < m_saveData.m_currentTheme.Count; i++)
            {
                if (m_saveData.m_currentTheme[i].catagory == categoryCode)
                {
                    string itemID = m_saveData.m_currentTheme[i].itemID;
                    accessor = GetItemInformation(itemID);
                }
            }
        }
        
        if (accessor == null)
        {
            accessor = GetDefaultAccessorsOfCategory(categoryCode);
        }

        return accessor;
    }

    public bool DoesCatagoryExist(string catagory)
    {
        if (m_saveData.m_currentTheme != null)
        {
            for (int i = 0; i < m_saveData.m_currentTheme.Count; i++)
            {
                if (m_saveData.m_currentTheme[i].catagory == catagory)
                {
                    return true;
                }
            }
        }
        return false;
    }

    #endregion

    #region SavingDataUpdaters
    //Equips a item and saves to players data
    public void EquipItem(InventoryItem item, string category = null)
    {
		string itemID = item.clientID;
		string myCatagory = null;

        // An explicit category overrides the item's own, recording the item under that category
        // instead.
        if (string.IsNullOrEmpty(category))
        {
            myCatagory = Evrario.Market.InventoryItemManager.Instance.GetCategoryCode(item.categoryID);
        }
        else
        {
            myCatagory = category;
        }

		if (m_saveData.m_currentTheme != null)
		{
			bool isInTheCurrentTheme = false;
            // Every entry with this category is overwritten, so duplicates stay in step; a new
            // entry is appended only when none matched.
            for (int i = 0; i < m_saveData.m_currentTheme.Count; i++)
			{
                if (m_saveData.m_currentTheme[i].catagory == myCatagory)
				{
					isInTheCurrentTheme = true;
                    m_saveData.m_currentTheme[i].itemID = itemID;
				}
			}
			if (!isInTheCurrentTheme)
			{
				m_saveData.m_currentTheme.Add(CreateNewTheme(myCatagory, itemID));
			}
		}
		else
		{
            m_saveData.m_currentTheme = new List<ThemeObject>();
			m_saveData.m_currentTheme.Add(CreateNewTheme(myCatagory, itemID));
		}
        // The dispatched event uses the lower-cased ID, while the save keeps the original casing.
        Dispatcher.SendEvent("item_equipped", "product_id", itemID.ToLower());
        Save();
    }

    //returns a new ThemeObject
	private ThemeObject CreateNewTheme(string catagoryName, string clientID)
	{
        return new ThemeObject() { catagory = catagoryName, itemID = clientID };
	}

    //Delete the entire save data
    public void DeleteSaveData()
    {
        // Null rather than an empty list, so every checker reports nothing equipped.
        m_saveData.m_currentTheme = null;
        Save();
    }

    private void Save()
	{
		string jsonString = JsonUtility.ToJson(m_saveData);
        SaveDataManager.SetString("theme_save_data", jsonString);
	}

	private void Load()
	{
		// A missing or empty string resets the list to null. Otherwise FromJsonOverwrite fills the
		// existing m_saveData in place, which is why Init creates it before calling Load.
		string jsonString = SaveDataManager.GetString("theme_save_data", string.Empty);
		if (!string.IsNullOrEmpty(jsonString))
        {
			JsonUtility.FromJsonOverwrite(jsonString, m_saveData);
		}
		else
		{
			m_saveData.m_currentTheme = null;
		}
    }
    #endregion
}
