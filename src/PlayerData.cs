/*
 * Keeps the player's progress in memory and moves it to and from disk. The first Awake makes the
 * object a singleton that survives scene loads, and LoadData then either reads the binary save
 * file or builds the default tables; any later copy destroys itself. A PlayerPrefs key marks that
 * a save exists: SaveData writes the key before it writes the file, and LoadData only tries the
 * file when the key is present. On disk the state is a GameData object, which holds gold as a
 * decimal string and refers to the same house, manager, achievement and booster arrays.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

//Holds 'saved' data from game to disk
public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; it stays null until then.
    /// </summary>
    public static PlayerData instance = null;

    /// <summary>
    /// Local time as invariant-culture text. Only LoadDefault creates a new value; saving and
    /// loading just carry it through.
    /// </summary>
    public string time;

    /// <summary>
    /// Arbitrary-size gold balance. The save file holds its ToString text, and LoadBinaryFile
    /// rebuilds it with the string constructor.
    /// </summary>
    public BigInteger gold = 0;
    /// <summary>
    /// Appended to Application.persistentDataPath, so the leading slash supplies the path
    /// separator.
    /// </summary>
    private string savePath = "/playerDatav0_2.dat";

    public HouseSetings[] houseSet; //Holds all houses data Class sets
    public ManagersData[] managersData; //Holds all managers data Class sets
    public AchivmentsSetings[] achivmentsSetings;  //Holds all Achivments data Class sets
    public BustersSetings[] bustersSetings; //Holds all busters data Class sets

    /// <summary>
    /// Both modifiers start at 0 here. LoadDefault sets them to 1, and loading restores the saved
    /// values.
    /// </summary>
    public int profitModifier = 0;//Holds user upp ref profit
    public int tapModifier = 0; //Holds user up tap profit

    /// <summary>
    /// Kind of bonus a manager carries in ManagersData.spech; the default manager table alternates
    /// the two values.
    /// </summary>
    public enum mangersEnum
    {
        plusRents,
        mainys
    }


    void Awake()//Singletone 
    {
        Initialize();
        //Check if instance already exists
        if (instance == null)
        {
            //Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(gameObject);

            //if not, set instance to this
            instance = this;

            // Only the first instance loads, so a duplicate created by a scene reload never
            // replaces the state held in memory.
            LoadData();
        }
        //If instance already exists and it's not this:
        else if (instance != this)

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a PlayerData.
            Destroy(gameObject);
    }

    public void LoadData()
    {
        // Only the key's presence is checked; its stored value is never read. If the key exists
        // but the file is missing, LoadBinaryFile falls back to defaults on its own.
        if (PlayerPrefs.HasKey("GoldCurrent"))
        {
            LoadBinaryFile();
        }
        else
        {
            Debug.Log("dsfdsggsfggdfg");
            LoadDefault();
            return;
        }
    }

    /// <summary>
    /// Builds a fresh game: starting gold, modifiers, a timestamp and the full house, manager,
    /// achievement and booster tables. It then saves at once, so the marker key and the file exist
    /// for the next launch. For example, a release build starts with 500 gold and a debug build
    /// with 500 + 50000 = 50500.
    /// </summary>
    void LoadDefault()
    {
        Debug.Log("loadDefault");
        gold = 500;

        if (Debug.isDebugBuild)
        {
            gold = gold+50000;
        }

        profitModifier = 1;
        tapModifier = 1;
        // Converts UtcNow to local time and formats it with the invariant culture, so the text has
        // the same form whatever the device locale.
        time = System.DateTime.UtcNow.ToLocalTime().ToString(System.Globalization.CultureInfo.InvariantCulture);
        
        // 24 houses in three districts of eight entries each. Only the first two start owned, and
        // all start at upgrade level 0. Prices, upgrade prices and rents are built as BigInteger
        // and stored as decimal strings, so values beyond int range, such as 282660000000, fit the
        // string fields. From the tenth entry on, priseUp is three times prise (7500000 gives
        // 22500000); earlier entries use other ratios, such as 10 to 50.
        houseSet = new HouseSetings[]
        {
            new HouseSetings(true, 0, 1, new BigInteger(10).ToString(), new BigInteger(50).ToString(), new BigInteger(4).ToString(), 0),
            new HouseSetings(true, 0, 2, new BigInteger(150).ToString(), new BigInteger(500).ToString(), new BigInteger(10).ToString(), 0),
            new HouseSetings(false, 0, 3, new BigInteger(1200).ToString(), new BigInteger(3000).ToString(), new BigInteger(35).ToString(), 0),
            new HouseSetings(false, 0, 4, new BigInteger(7500).ToString(), new BigInteger(25000).ToString(), new BigInteger(70).ToString(), 0),
            new HouseSetings(false, 0, 5, new BigInteger(28000).ToString(), new BigInteger(75000).ToString(), new BigInteger(110).ToString(), 0),
            new HouseSetings(false, 0, 6, new BigInteger(64000).ToString(), new BigInteger(160000).ToString(), new BigInteger(200).ToString(), 0),
            new HouseSetings(false, 0, 7, new BigInteger(210000).ToString(), new BigInteger(630000).ToString(), new BigInteger(380).ToString(), 0),
            new HouseSetings(false, 0, 8, new BigInteger(720000).ToString(), new BigInteger(1700000).ToString(), new BigInteger(560).ToString(), 0),
            new HouseSetings(false, 1, 9, new BigInteger(2000000).ToString(), new BigInteger(5000000).ToString(), new BigInteger(840).ToString(), 0),
            new HouseSetings(false, 1, 1, new BigInteger(7500000).ToString(), new BigInteger(22500000).ToString(), new BigInteger(2000).ToString(), 0),
            new HouseSetings(false, 1, 2, new BigInteger(32000000).ToString(), new BigInteger(96000000).ToString(), new BigInteger(11000).ToString(), 0),
            new HouseSetings(false, 1, 3, new BigInteger(146000000).ToString(), new BigInteger(438000000).ToString(), new BigInteger(42000).ToString(), 0),
            new HouseSetings(false, 1, 4, new BigInteger(583000000).ToString(), new BigInteger(1749000000).ToString(), new BigInteger(113000).ToString(), 0),
            new HouseSetings(false, 1, 5, new BigInteger(1400000000).ToString(), new BigInteger(4200000000).ToString(), new BigInteger(236000).ToString(), 0),
            new HouseSetings(false, 1, 6, new BigInteger(5650000000).ToString(), new BigInteger(16950000000).ToString(), new BigInteger(570000).ToString(), 0),
            new HouseSetings(false, 1, 7, new BigInteger(9770000000).ToString(), new BigInteger(29310000000).ToString(), new BigInteger(1400000).ToString(), 0),
            new HouseSetings(false, 2, 8, new BigInteger(15666000000).ToString(), new BigInteger(46998000000).ToString(), new BigInteger(4200000).ToString(), 0),
            new HouseSetings(false, 2, 9, new BigInteger(26888000000).ToString(), new BigInteger(80664000000).ToString(), new BigInteger(11000000).ToString(), 0),
            new HouseSetings(false, 2, 1, new BigInteger(38110000000).ToString(), new BigInteger(114330000000).ToString(), new BigInteger(17800000).ToString(), 0),
            new HouseSetings(false, 2, 2, new BigInteger(49332000000).ToString(), new BigInteger(147996000000).ToString(), new BigInteger(24600000).ToString(), 0),
            new HouseSetings(false, 2, 3, new BigInteger(60554000000).ToString(), new BigInteger(181662000000).ToString(), new BigInteger(31400000).ToString(), 0),
            new HouseSetings(false, 2, 4, new BigInteger(71776000000).ToString(), new BigInteger(215328000000).ToString(), new BigInteger(38200000).ToString(), 0),
            new HouseSetings(false, 2, 5, new BigInteger(82998000000).ToString(), new BigInteger(248994000000).ToString(), new BigInteger(45000000).ToString(), 0),
            new HouseSetings(false, 2, 6, new BigInteger(94220000000).ToString(), new BigInteger(282660000000).ToString(), new BigInteger(51800000).ToString(), 0),
        };

        // 20 managers, none owned, each with -1 in the district and place fields. The nth price is
        // 500 × n^6: 500, then 500 × 64 = 32000, then 500 × 729 = 364500, up to 500 × 20^6 =
        // 32000000000. Entries alternate mainys and plusRents; speschPlus rises from 110 to 160
        // for mainys and from 101 to 115 for plusRents.
        managersData = new ManagersData[]
        {
            new ManagersData(false, (-1), 4, "Bill Guytes", new BigInteger(500).ToString() , mangersEnum.mainys, 110,-1),
            new ManagersData(false, (-1), 5, "Marc Quben", new BigInteger(32000).ToString() , mangersEnum.plusRents, 101,-1),
            new ManagersData(false, (-1), 6, "Tim Cooker", new BigInteger(364500).ToString() , mangersEnum.mainys, 115,-1),
            new ManagersData(false, (-1), 0, "Marissa Mayor", new BigInteger(2048000).ToString() , mangersEnum.plusRents, 102,-1),
            new ManagersData(false, (-1), 7, "Larry Peige", new BigInteger(7812500).ToString() , mangersEnum.mainys, 120,-1),
            new ManagersData(false, (-1), 5, "Sergey Breen", new BigInteger(23328000).ToString() , mangersEnum.plusRents, 103,-1),
            new ManagersData(false, (-1), 6, "Elon Mahsk", new BigInteger(58824500).ToString() , mangersEnum.mainys, 125,-1),
            new ManagersData(false, (-1), 7, "Garry Warnerchuck", new BigInteger(131072000).ToString() , mangersEnum.plusRents, 104,-1),
            new ManagersData(false, (-1), 4, "Mark Sugarburger", new BigInteger(265720500).ToString() , mangersEnum.mainys, 130,-1),
            new ManagersData(false, (-1), 2, "Travis Coolanick", new BigInteger(500000000).ToString() , mangersEnum.plusRents, 105,-1),
            new ManagersData(false, (-1), 7, "Jack Doorsy", new BigInteger(885780500).ToString() , mangersEnum.mainys, 135,-1),
            new ManagersData(false, (-1), 6, "Jason Friend", new BigInteger(1492992000).ToString() , mangersEnum.plusRents, 106,-1),
            new ManagersData(false, (-1), 5, "Larry Ellison", new BigInteger(2413404500).ToString() , mangersEnum.mainys, 140,-1),
            new ManagersData(false, (-1), 4, "Max Leftchin", new BigInteger(3764768000).ToString() , mangersEnum.plusRents, 108,-1),
            new ManagersData(false, (-1), 7, "Sean Parkoir", new BigInteger(5695312500).ToString() , mangersEnum.mainys, 145,-1),
            new ManagersData(false, (-1), 6, "Marc Benion", new BigInteger(8388608000).ToString() , mangersEnum.plusRents, 110,-1),
            new ManagersData(false, (-1), 4, "Steve Tallmer", new BigInteger(12068784500).ToString() , mangersEnum.mainys, 150,-1),
            new ManagersData(false, (-1), 2, "Megan Queene", new BigInteger(17006112000).ToString() , mangersEnum.plusRents, 112,-1),
            new ManagersData(false, (-1), 7, "Peter Seal", new BigInteger(23522940500).ToString() , mangersEnum.mainys, 160,-1),
            new ManagersData(false, (-1), 6, "Dan Blitzerean", new BigInteger(32000000000).ToString() , mangersEnum.plusRents, 115,-1),
        };

        // Ten achievements, each with a type, a target count and a title. The largest ownHouses
        // target, 24, equals the number of houses in the table above, and the gold target is
        // 999000000.
        achivmentsSetings = new AchivmentsSetings[]
        {
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.ownHouses, 1, "Starting up"),
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.ownHouses, 5, "Is business good?"),
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.housesUpgrades, 25, "Invest in development"),
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.ownManagers, 1, "Divide and rule"),
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.ownHouses, 13, "Expansion"),
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.ownBusters, 1, "Taking chances"),
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.ownHouses, 16, "The Codefather"),
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.housesUpgrades, 300, "Technological singularity"),
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.ownHouses, 24, "Rule IT!"),
            new AchivmentsSetings(AchivmentsSetings.AchivmentType.goldCount, 999000000, "My first 999th billion!")
        };

        // 17 boosters. PlusMoney entries pass 0 as the fifth argument and an amount as the sixth.
        // ProfitPlus and TapPlus entries pass the multiplier noted in the trailing xN comments as
        // the fifth argument and 0 as the sixth. The last entry is the only ResetAll. Literals
        // such as 9999000000000 are outside int range and compile as long.
        bustersSetings = new BustersSetings[]
        {
            new BustersSetings(BustersSetings.BusterClass.PlusMoney, "Incubator.", " Warm, dry, cheap!", 1000, 0, 100000),
            new BustersSetings(BustersSetings.BusterClass.ProfitPlus, "MVP.", " At last something to be proud of!", 200000, 1f, 0),//x1
            new BustersSetings(BustersSetings.BusterClass.PlusMoney, "Demo Con.", " Someone seems interested in you.", 999000, 0, 5000000),
            new BustersSetings(BustersSetings.BusterClass.ProfitPlus, "Kickstarter funding.", " Fans’ love - priceless.", 30000000, 3, 0),//x3
            new BustersSetings(BustersSetings.BusterClass.PlusMoney, "Product release.", " Distribution is on!", 1000000000, 0, 250000000),
            new BustersSetings(BustersSetings.BusterClass.TapPlus, "Release at ProductHunt.", " Need more publicity!", 555000, 1.5f, 0),//x1.5
            new BustersSetings(BustersSetings.BusterClass.ProfitPlus, "PR campain.", " Popularity, here we come!", 1500000, 5, 0),//x5
            new BustersSetings(BustersSetings.BusterClass.PlusMoney, "Techcrunch article.", " Admiration among collegues.", 1000000, 0, 2000000),
            new BustersSetings(BustersSetings.BusterClass.TapPlus, "Angel-investor.", " Have faith, my child!", 30000000, 2, 0),//x2
            new BustersSetings(BustersSetings.BusterClass.ProfitPlus, "Web-version.", " Update up to date.", 500000000, 7, 0),//x7
            new BustersSetings(BustersSetings.BusterClass.TapPlus, "Mobile version.", " Should be simple, right?", 999000000, 3, 0),//x3
            new BustersSetings(BustersSetings.BusterClass.PlusMoney, "App Store Featuring.", " Luck or thorough calculus? Who knows...",
                10000000000, 0, 15000000000),
            new BustersSetings(BustersSetings.BusterClass.TapPlus, "Cloud Technology.", " Be soft on your hardware.", 55000000000, 3.5f, 0),//x3.5
            new BustersSetings(BustersSetings.BusterClass.ProfitPlus, "New servers.", " Bite the sharks of business!", 100000000000, 10, 0),//x10
            new BustersSetings(BustersSetings.BusterClass.PlusMoney, "Venture investor.", " Feels like we don’t belong to ourselves...",
                200000000000, 0, 400000000000),
            new BustersSetings(BustersSetings.BusterClass.TapPlus, "API.", " Get in line!", 999000000000, 5, 0),//x5
            new BustersSetings(BustersSetings.BusterClass.ResetAll, "IPO.", " I need more! Over and over again!", 9999000000000, 10, 0)//x10
        };

        Initialize();

        // Saving here writes the marker key and the file, so the next LoadData takes the file
        // branch instead of rebuilding the defaults.
        SaveData();
    }

    /// <summary>
    /// The marker key is written and flushed with PlayerPrefs.Save before the file is written. If
    /// the file write throws, the key stays set, and the next load reaches LoadBinaryFile's
    /// missing-file branch, which rebuilds the defaults.
    /// </summary>
    public void SaveData()//save data to disk
    {
        // LoadData only checks that this key exists; the number stored in it is never compared.
        PlayerPrefs.SetInt("GoldCurrent", 123);
        PlayerPrefs.Save();

        SaveToBinaryFile();
    }

    /// <summary>
    /// Saving on quit writes the progress made since the last SaveData call to disk.
    /// </summary>
    private void OnApplicationQuit()
    {
        SaveData();
    }

    /// <summary>
    /// Adds a Clear entry to the component's Inspector context menu, so ClearData can be run from
    /// the editor.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        // DeleteAll removes every PlayerPrefs key, not only the save marker. LoadDefault then
        // writes the marker again and overwrites the save file with the default tables.
        PlayerPrefs.DeleteAll();
        LoadDefault();
    }

    void SaveToBinaryFile()
    {

        // File.Create creates the file or truncates an existing one, so each save replaces the
        // whole file; the using block disposes the stream even if Serialize throws.
        using (FileStream file = File.Create(Application.persistentDataPath + savePath))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The snapshot refers to the live arrays rather than copies; only gold is converted,
            // to its decimal string.
            GameData data = new GameData()
            {
                gold = gold.ToString(),
                time = time,

                houseSet = houseSet,
                managersData = managersData,
                achivmentsSetings = achivmentsSetings,
                profitModifier = profitModifier,
                tapModifier = tapModifier,
                bustersSetings = bustersSetings,
            };

            bf.Serialize(file, data);
        }
    }

    /// <summary>
    /// Reads the snapshot back and replaces every in-memory field with its contents, including the
    /// array references.
    /// </summary>
    void LoadBinaryFile()
    {
        if (File.Exists(Application.persistentDataPath + savePath))
        {
            using (FileStream file = File.Open(Application.persistentDataPath + savePath, FileMode.Open))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // Deserialize throws on a damaged file, and the cast throws InvalidCastException
                // if the file holds another type; neither is caught here, so the exception leaves
                // LoadData.
                GameData data = (GameData)bf.Deserialize(file);

                // Reverses the gold.ToString done in SaveToBinaryFile.
                gold = new BigInteger(data.gold);

                time = data.time;

                houseSet = data.houseSet;
                managersData = data.managersData;
                achivmentsSetings = data.achivmentsSetings;
                profitModifier = data.profitModifier;
                tapModifier = data.tapModifier;
                bustersSetings = data.bustersSetings;
            }
        }
        else
        {
            // LoadDefault has already saved, so SaveToBinaryFile writes the same state once more.
            LoadDefault();
            SaveToBinaryFile();
        }
    }

    /// <summary>
    /// The body is empty, so the calls from Awake and LoadDefault have no effect.
    /// </summary>
    void Initialize()
    {

    }
}
