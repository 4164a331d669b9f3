/*
 * Holds a fixed catalog of item definitions keyed by ItemID, built when the static Instance is
 * created. The constructor registers each ItemData through AddData, which keeps the first entry
 * for an ID and ignores later ones, so registration order decides which definition wins on a
 * duplicate. Callers look items up with GetData, which yields null for an unregistered ID, or walk
 * all definitions with foreach through GetEnumerator.
 */
using System.Collections;
using System.Collections.Generic;

public class ItemDataManager
{
    /// <summary>
    /// Created during type initialization, so the catalog is filled before Instance is first read;
    /// the constructor is public, so any further instance gets its own independent copy of the same
    /// entries.
    /// </summary>
    public static ItemDataManager Instance = new ItemDataManager();

    public ItemDataManager()
    {
        //ItemD
        AddData(new ItemData()
        {
            ItemID = ItemID.ItemD, Price = 3, 
            BuyCount = 1, EnableTurnCount = -1, CoolTime = 2f, 
            TurnReadyUse = false, BallShotUse = true,
            IconName = "Icon_Item_004",
            ButtonName = "Item_004",
            EquipEnable = true,
            RandomRate = 0,
            NameTextIndex = TextManager.Text.ItemDName,
            ContentTextIndex = TextManager.Text.ItemDContent
        });

        //ItemF
        AddData(new ItemData()
        {
            ItemID = ItemID.ItemF, Price = 3, 
            BuyCount = 1, EnableTurnCount = -1, CoolTime = 2f, 
            TurnReadyUse = false, BallShotUse = true,
            IconName = "Icon_Item_008",
            ButtonName = "Item_008",
            EquipEnable = true,
            RandomRate = 0,
            NameTextIndex = TextManager.Text.ItemFName,
            ContentTextIndex = TextManager.Text.ItemFContent
        });

        //ItemRandomBox
        AddData(new ItemData()
        {
            ItemID = ItemID.ItemRandomBox, Price = 5, 
            BuyCount = 1, EnableTurnCount = -1, CoolTime = 0f, 
            TurnReadyUse = false, BallShotUse = false,
            IconName = "Icon_Item_007",
            ButtonName = "Item_007",
            EquipEnable = false,
            RandomRate = 0,
            NameTextIndex = TextManager.Text.ItemRandomBoxName,
            ContentTextIndex = TextManager.Text.ItemRandomBoxContent
        });

        // Diamond, unlike the items around it, sets Name directly instead of the two text indices
        // and has no ButtonName; with ItemB it is one of the two entries here with a nonzero
        // RandomRate (10).
        AddData(new ItemData()
        {
            ItemID = ItemID.Diamond, Price = 0, 
            BuyCount = 1, EnableTurnCount = -1, CoolTime = 0f,
            TurnReadyUse = false, BallShotUse = false,
            IconName = "Icon_Diamond",
            EquipEnable = false,
            RandomRate = 10,
            Name = "Diamond"
        });

        // ItemA
        AddData(new ItemData()
        {
            ItemID = ItemID.ItemA, bOpen = false, Price = 2, 
            BuyCount = 1, EnableTurnCount = -1, CoolTime = 0f,
            TurnReadyUse = true, BallShotUse = true,
            IconName = "Icon_Item_001",
            ButtonName = "Item_001",
            EquipEnable = true,
            RandomRate = 0,
            NameTextIndex = TextManager.Text.ItemAName,
            ContentTextIndex = TextManager.Text.ItemAContent
        });

        //ItemB
        AddData(new ItemData()
        {
            ItemID = ItemID.ItemB, bOpen = false, Price = 4, 
            BuyCount = 1, EnableTurnCount = 3, CoolTime = 0f,
            TurnReadyUse = true, BallShotUse = true,
            IconName = "Icon_Item_002",
            ButtonName = "Item_002",
            EquipEnable = true,
            RandomRate = 10,
            NameTextIndex = TextManager.Text.ItemBName,
            ContentTextIndex = TextManager.Text.ItemBContent
        });

        //ItemC
        AddData(new ItemData()
        {
            ItemID = ItemID.ItemC, bOpen = false, Price = 2, 
            BuyCount = 1, EnableTurnCount = -1, CoolTime = 0f,
            TurnReadyUse = true, BallShotUse = true,
            IconName = "Icon_Item_003",
            ButtonName = "Item_003",
            EquipEnable = true,
            RandomRate = 0,
            NameTextIndex = TextManager.Text.ItemCName,
            ContentTextIndex = TextManager.Text.ItemCContent
        });

        //ItemE
        AddData(new ItemData()
        {
            ItemID = ItemID.ItemE, bOpen = false, Price = 3, 
            BuyCount = 1, EnableTurnCount = -1, CoolTime = 0f, 
            TurnReadyUse = false, BallShotUse = false,
            IconName = "Icon_Item_005",
            ButtonName = "Item_005",
            EquipEnable = false,
            RandomRate = 0,
            NameTextIndex = TextManager.Text.ItemEName,
            ContentTextIndex = TextManager.Text.ItemEContent
        });
    }

    /// <summary>
    /// Field initializers run before the constructor body, so this dictionary already exists when
    /// the constructor calls AddData, even though it is declared below it.
    /// </summary>
    private Dictionary<ItemID, ItemData> _dataDic = new Dictionary<ItemID, ItemData>();
    public void AddData(ItemData itemData)
    {
        // A duplicate ID is dropped without notice: the first registered ItemData stays, and a
        // later one with the same ItemID is never stored.
        if(!_dataDic.ContainsKey(itemData.ItemID))
        {
            _dataDic.Add(itemData.ItemID, itemData);
        }
    }

    public ItemData GetData(ItemID itemID)
    {
        ItemData ret = null;
        // TryGetValue sets ret to null when the ID is missing, so a miss returns null instead of
        // throwing.
        _dataDic.TryGetValue(itemID, out ret);
        return ret;
    }

    /// <summary>
    /// A public GetEnumerator lets foreach run directly over ItemDataManager.Instance; the
    /// enumerator is non-generic, so each element is an object that foreach casts to the loop
    /// variable's type.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
        return _dataDic.Values.GetEnumerator();
    }
    
}
