/// <summary>
/// Holds the project's fixed asset paths, Resources load paths and numeric ids, and maps each
/// cuisine to its level folder, prefab path, geometry name and level path. LevelDataPath takes int
/// ids 1 to 4, while getPrefabpath takes an EnumCusine; both return null for anything else. The
/// CusineGeometryName and LoadLevel properties read meGameController.CurrentCusine on every access,
/// so their result changes as soon as the current cuisine does.
/// </summary>
public class DataConst {

    public const string daysDataPath = "Assets/MasalaExpress/Resources/Days/Days.txt";
    /// <summary>
    /// Resources-relative form of daysDataPath: the part after the Resources folder, with the .txt
    /// extension dropped, as Resources.Load expects.
    /// </summary>
    public const string daysDataLoadPath = "Days/Days";

    /// <summary>
    /// These begin with a slash, so they join onto a directory string without adding a separator.
    /// </summary>
    public const string rawDataPath = "/RawItemList.asset";
    public const string itemDataPath = "/FoodItemList.asset";
    public const string appliancesData = "/AppliancesData.asset";
    public const string comboItemDataPath = "/ComboItemList.asset";

    public const string scriptDirectoryPath = "Assets/MasalaExpress/_Script/";

    public const string menuDirectoryCusineOne = "MasalaExpress/Cusine 1/";
    public const string menuDirectoryCusineTwo = "MasalaExpress/Cusine 2/";
    public const string menuDirectoryCusineThree = "MasalaExpress/Cusine 3/";
    public const string menuDirectoryCusineFour = "MasalaExpress/Cusine 4/";

    #region XML_PATH_FOR_CUISINNE
    /// <summary>
    /// Example: 3 gives the Coastal folder, while 0, 5 or a negative id give null, so callers must
    /// check before building a path.
    /// </summary>
    public static string LevelDataPath(int cusineId) {
        if (cusineId == 1)
            return "Assets/MasalaExpress/Resources/levels/North/";
        else if (cusineId == 2)
            return "Assets/MasalaExpress/Resources/levels/South/";
        else if (cusineId == 3)
            return "Assets/MasalaExpress/Resources/levels/Coastal/";
        else if (cusineId == 4)
            return "Assets/MasalaExpress/Resources/levels/IndoChina/";
        return null;
    }

    public static string getPrefabpath(EnumCusine cusine) {
        if (cusine == EnumCusine.Northen)
            return northCusinePrefab;
        else if (cusine == EnumCusine.Southern)
            return southCusinePrefab;
        else if (cusine == EnumCusine.Coastal)
            return coastalCusinePrefab;
        else if (cusine == EnumCusine.IndoChiense)
            return indoChinaCusinePrefab;
        return null;
    }

    /// <summary>
    /// Paths below a Resources folder; each ends in the same name as the matching geometry constant
    /// below.
    /// </summary>
    private const string northCusinePrefab = "Geomatry/Section_Geomatry_Cusine1";
    private const string southCusinePrefab = "Geomatry/Section_Geomatry_Cusine2";
    private const string coastalCusinePrefab = "Geomatry/Section_Geomatry_Cusine3";
    private const string indoChinaCusinePrefab = "Geomatry/Section_Geomatry_Cusine4";

    private const string northCusineGeometryName = "Section_Geomatry_Cusine1";
    private const string southCusineGeomatryName = "Section_Geomatry_Cusine2";
    private const string coastalCusineGeomatryName = "Section_Geomatry_Cusine3";
    private const string indoChinaCusineGeomatryName = "Section_Geomatry_Cusine4";

    /// <summary>
    /// These end in the stem "level" rather than a slash, unlike the Assets folders returned by
    /// LevelDataPath.
    /// </summary>
    private const string northCusineLevel = "levels/North/level";
    private const string southCusineLevel = "levels/South/level";
    private const string coastalCusineLevel = "levels/Coastal/level";
    private const string indoChinaCusineLevel = "levels/IndoChina/level";

    public static string CusineGeometryName {
        get {
            if (meGameController.CurrentCusine == EnumCusine.Northen)
                return northCusineGeometryName;
            else if (meGameController.CurrentCusine == EnumCusine.Southern)
                return southCusineGeomatryName;
            else if (meGameController.CurrentCusine == EnumCusine.Coastal)
                return coastalCusineGeomatryName;
            else if (meGameController.CurrentCusine == EnumCusine.IndoChiense)
                return indoChinaCusineGeomatryName;
            else
                return null;
        }
    }

    public static string LoadLevel {
        get {
            if (meGameController.CurrentCusine == EnumCusine.Northen)
                return northCusineLevel;
            else if (meGameController.CurrentCusine == EnumCusine.Southern)
                return southCusineLevel;
            else if (meGameController.CurrentCusine == EnumCusine.Coastal)
                return coastalCusineLevel;
            else if (meGameController.CurrentCusine == EnumCusine.IndoChiense)
                return indoChinaCusineLevel;
            else
                return null;
        }
    }
    #endregion

    /// <summary>
    /// Explicit values spaced 100 apart, so reordering the members does not change them.
    /// </summary>
    public enum enDecor {
        Table = 100,
        Chair = 200, 
        Carpet = 300,
        Light = 400
    }

    #region ENUM_GENERATION_ID
    /// <summary>
    /// Each appliance enum sets its values explicitly, so the numbers rather than the member order
    /// define them: the Northern set is declared out of numeric order and the IndoChina set has no
    /// 3.
    /// </summary>
    public enum enCoastalAppliance {
        Tawa = 1,
        Kadai = 2,
        Masala = 3,
        CrabSoup = 4,
        PrawnSoup = 5,
        RedDipping = 6,
        BlackDipping = 7,
        Warming = 8
    }

    public enum enIndoChinaAppliance {
        Tawa = 1,
        Kadai = 2,        
        Warming = 4,
        Drink = 5
    }

    public enum enNorthenAppliance {
        Tandoor = 1,
        Fryer = 3,
        Chopper = 4,
        Masala = 2,
        Warming = 7,
        Drink = 6
    }

    public enum enSouhernAppliance {
        Tawa = 1,
        Kadai = 2,
        Masala = 3,
        Warming = 4,
        Drink = 5,
        Idli = 6,
        Dosa = 7,
        Appam = 8,
    }
    #endregion

    public const int powerUpTutorialID = 13;
}
