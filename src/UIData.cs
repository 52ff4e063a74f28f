public enum ServiceUIType
{
    ABOUT,
    COMPLAINT,
    HELP,
}

public enum DisplayItemType
{
    RoleSuit,
}

public enum RoleAttrBlock
{
    Equip,
    Skill,
    Weapon,
}

public enum BackUI
{
    selectroleUI,
}

public enum LTGuideID
{
    PET_UPGRADE,
}

public static class ItemIDCustom
{
    public const int PetPackage = 3001;
}

public class vipUIData
{
    public CallBack_Void cancleCallback;
}

/// <summary>
/// A purchase push: mUserData is the suit index.
/// </summary>
public class ItemPushData
{
    public int mUserData;
    public DisplayItemType mType;
    public CallBack_Void cancleCallback;
    public CallBack_Void confirmCallback;
}

/// <summary>
/// An item to show off: mPetTemplateID is the suit index for a RoleSuit.
/// </summary>
public class DisPlayItemData
{
    public DisplayItemType mType;
    public int mPetTemplateID;
}
