using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

///--------------------------------------------------------------------------------
///--------------------------------------------------------------------------------
/// <summary>
/// Keeps the saves as binary files in Application.persistentDataPath: one global file for the
/// options and the profiles, and one file per player for its farm.
/// The save manager is a singleton, that can only be accessed from the SaveManager.Instance variable.
/// </summary>
public class SaveManager
{
    private static SaveManager _instance; //< The singleton for the manager

    // Each file starts with its tag and ends with a SHA-256 of everything before it, so a foreign,
    // older, cut or damaged file fails a check and counts as no save. A farm's tag also holds the
    // player's name. Change a tag when the layout of its file changes.
    private const string OptionsTag = "DinoFarm options 1";
    private const string FarmTag = "DinoFarm farm 1:";
    private const int HashSize = 32;

    /// <summary>
    /// Set by the main menu: true for Continue, false for New Game. LoadPlayer loads only when it is set.
    /// </summary>
    public bool LoadToDo;

    private SaveManager()
    {
    }

    /// <summary>
    /// Created on first access; every caller shares this one instance.
    /// </summary>
    public static SaveManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SaveManager();
            }
            return _instance;
        }
    }

    #region Options and profiles

    /// <summary>
    /// Reads the options and the profiles back into GameManager and sets the saved language.
    /// False when there is no readable save (first launch, or a damaged file): nothing changes then.
    /// </summary>
    public bool Load()
    {
        LocalizationManager.Language language;
        try
        {
            BinaryReader r = Open(OptionsPath, OptionsTag);
            if (r == null)
            {
                return false;
            }

            GameManager game = GameManager.Instance;
            game.MusicVolume = r.ReadSingle();
            game.FxVolume = r.ReadSingle();
            game.Fullscreen = r.ReadBoolean();
            game.ScreenWidth = r.ReadInt32();
            game.ScreenHeight = r.ReadInt32();
            game.RealTimeGame = r.ReadBoolean();
            game.HighQuality = r.ReadBoolean();
            game.HardwareCursor = r.ReadBoolean();
            game.IsDemo = r.ReadBoolean();
            game.LastPlayer = r.ReadString();

            // Refilled, not added to, so every call gives the same lists.
            game.Player.Clear();
            game.PlayerAccountType.Clear();
            game.PlayerPassword.Clear();
            for (int i = r.ReadInt32(); i > 0; i--)
            {
                game.AddPlayer(r.ReadString(), r.ReadInt32(), r.ReadString());
            }
            language = (LocalizationManager.Language)r.ReadInt32();
        }
        catch (Exception ex)
        {
            Debug.Log("Loading failed " + ex);
            return false;
        }

        // GameManager.Init only sets a language when there is no save, so the saved one is set here.
        LocalizationManager.Instance.SetLanguage(language);
        return true;
    }

    /// <summary>
    /// Writes the options and the profiles. The three profile lists run in parallel.
    /// </summary>
    public void Save()
    {
        GameManager game = GameManager.Instance;
        BinaryWriter w = Create(OptionsTag);
        w.Write(game.MusicVolume);
        w.Write(game.FxVolume);
        w.Write(game.Fullscreen);
        w.Write(game.ScreenWidth);
        w.Write(game.ScreenHeight);
        w.Write(game.RealTimeGame);
        w.Write(game.HighQuality);
        w.Write(game.HardwareCursor);
        w.Write(game.IsDemo);
        w.Write(game.LastPlayer);
        w.Write(game.Player.Count);
        for (int i = 0; i < game.Player.Count; i++)
        {
            w.Write(game.Player[i]);
            w.Write(game.PlayerAccountType[i]);
            w.Write(game.PlayerPassword[i]);
        }
        w.Write((int)LocalizationManager.Instance.CurrentLanguage);
        Store(OptionsPath, w);
    }

    #endregion

    #region Farms

    /// <summary>
    /// Nothing in the menu reads the last player's farm: it is read by LoadPlayer once the Farm
    /// scene registers the Player, so there is nothing to do here.
    /// </summary>
    public void LoadLastPlayer()
    {
    }

    /// <summary>
    /// True when that player has no readable saved farm.
    /// </summary>
    public bool IsSlotEmpty(string name)
    {
        return Open(FarmPath(name), FarmTag + name) == null;
    }

    /// <summary>
    /// Deletes that player's saved farm, if any. The profile lists are left to the callers.
    /// </summary>
    public void deleteOnDevice(string name)
    {
        File.Delete(FarmPath(name));
    }

    /// <summary>
    /// Saves the current player's farm under its PlayerName. The price and production factors are
    /// left out: AddBuilding and EventManager.InitEvent apply them again on load.
    /// </summary>
    public void SavePlayer()
    {
        Player player = GameManager.Instance.CurrentPlayer;
        BinaryWriter w = Create(FarmTag + player.PlayerName);
        w.Write(player.currentYear);
        w.Write(player.currentMonth);
        w.Write(player.currentDay);
        w.Write(player.currentHour);
        w.Write(player.currentMinutes);
        w.Write(player.currentSeconds);
        w.Write((int)player.CurrentSeason);
        w.Write(player.currentMoney);
        w.Write(player.XP);
        w.Write(player.currentXPLevel);
        WriteInts(w, player.ObjectivesStatus);
        w.Write(player.allObjectivesDone);
        WriteInts(w, player.ProductionRecolted);
        w.Write(player.EventsActiveDate.Count);
        foreach (DateTime? date in player.EventsActiveDate)
        {
            w.Write(date.HasValue ? date.Value.Ticks : -1L);
        }
        WriteInts(w, player.EventsDayLeft);
        w.Write(player.EventUpdate);
        w.Write(player.RealTime);
        w.Write(player._dirtPercentage);
        WriteInts(w, player.DidacticielMessagesDisplayed);
        w.Write(player.firstTimeClean);
        w.Write(player.firstTimeWash);

        Inventory inventory = player.Inventory;
        WriteInts(w, inventory.Consumables);
        WriteInts(w, inventory.ConsumablesBonus);
        WriteInts(w, inventory.Production);
        WriteBools(w, inventory.BonusBuyActive);
        WriteBools(w, inventory.Buildings.ConvertAll(b => b != null));

        AnimalManager manager = AnimalManager.Instance;
        w.Write(manager.numberAnimalCured);
        WriteInts(w, manager.animalsSold);
        WriteInts(w, manager.animalsSoldLevel3);
        // An animal waiting in animalsToKill has already left the farm.
        List<Animal> animals = manager.animals.FindAll(a => !manager.animalsToKill.Contains(a));
        w.Write(animals.Count);
        foreach (Animal a in animals)
        {
            w.Write((int)a.type);
            w.Write(a.name);
            w.Write(a.UpgradeLevel);
            w.Write(a.Color);
            w.Write(a.happiness);
            w.Write(a.food);
            w.Write(a.clean);
            w.Write((int)a.sickness);
            w.Write(a.SickCounter);
            w.Write(a.HasContaminated);
            w.Write(a.Vaccinated);
            w.Write(a.BonusActivate);
            w.Write(a.HourCounter);
            w.Write(a.HoursBeforeUpgrade);
            Vector3 position = a.transform.position;
            w.Write(position.x);
            w.Write(position.y);
            w.Write(position.z);
        }
        Store(FarmPath(player.PlayerName), w);
    }

    /// <summary>
    /// Called by GameManager.RegisterPlayer (from Player.Awake) once CurrentPlayer is set. When
    /// LoadToDo is set and that player has a readable saved farm, loads it into CurrentPlayer, its
    /// Inventory and AnimalManager and returns true; otherwise false, and a new farm starts.
    /// Buildings and animals are added here, before their Start, which keeps the loaded values
    /// (Animal.Start only clears HoursBeforeLosingFood, which is not saved for that reason).
    /// </summary>
    public bool LoadPlayer(string name)
    {
        Player player = GameManager.Instance.CurrentPlayer;
        BinaryReader r = LoadToDo ? Open(FarmPath(name), FarmTag + name) : null;
        if (r == null)
        {
            return false;
        }

        try
        {
            player.currentYear = r.ReadInt32();
            player.currentMonth = r.ReadInt32();
            player.currentDay = r.ReadInt32();
            player.currentHour = r.ReadSingle();
            player.currentMinutes = r.ReadInt32();
            player.currentSeconds = r.ReadInt32();
            player.CurrentSeason = (Datas.Seasons)r.ReadInt32();
            player.currentMoney = r.ReadInt32();
            player.XP = r.ReadInt32();
            player.currentXPLevel = r.ReadInt32();
            player.ObjectivesStatus = ReadInts(r);
            player.allObjectivesDone = r.ReadBoolean();
            player.ProductionRecolted = ReadInts(r);
            player.EventsActiveDate = new List<DateTime?>();
            for (int i = r.ReadInt32(); i > 0; i--)
            {
                long ticks = r.ReadInt64();
                player.EventsActiveDate.Add(ticks < 0 ? (DateTime?)null : new DateTime(ticks));
            }
            player.EventsDayLeft = ReadInts(r);
            player.EventUpdate = r.ReadBoolean();
            // Read back for RegisterPlayer, which compares it with the options' mode.
            player.RealTime = r.ReadBoolean();
            player._dirtPercentage = r.ReadSingle();
            player.DidacticielMessagesDisplayed = ReadInts(r);
            player.firstTimeClean = r.ReadBoolean();
            player.firstTimeWash = r.ReadBoolean();

            Inventory inventory = player.Inventory;
            inventory.Consumables = ReadInts(r);
            inventory.ConsumablesBonus = ReadInts(r);
            inventory.Production = ReadInts(r);
            inventory.BonusBuyActive = ReadBools(r);
            List<bool> built = ReadBools(r);
            for (int i = 0; i < built.Count; i++)
            {
                if (built[i])
                {
                    // Applies the building's price effects again on the Player's default factors.
                    inventory.AddBuilding(i, false);
                }
            }

            AnimalManager manager = AnimalManager.Instance;
            manager.numberAnimalCured = r.ReadInt32();
            manager.animalsSold = ReadInts(r);
            manager.animalsSoldLevel3 = ReadInts(r);
            for (int i = r.ReadInt32(); i > 0; i--)
            {
                Animal.Type type = (Animal.Type)r.ReadInt32();
                string animalName = r.ReadString();
                int level = r.ReadInt32();
                // The saved level is the size the animal is made at.
                Animal a = manager.addAnimal(type, animalName, level, r.ReadInt32());
                a.happiness = r.ReadInt32();
                a.food = r.ReadInt32();
                a.clean = r.ReadSingle();
                a.sickness = (Animal.Sickness)r.ReadInt32();
                a.SickCounter = r.ReadSingle();
                a.HasContaminated = r.ReadBoolean();
                a.Vaccinated = r.ReadBoolean();
                a.BonusActivate = r.ReadBoolean();
                a.HourCounter = r.ReadSingle();
                a.HoursBeforeUpgrade = r.ReadInt32();
                a.transform.position = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Loading failed " + ex);
            return false;
        }
        return true;
    }

    #endregion

    #region Files

    private static string OptionsPath
    {
        get { return Path.Combine(Application.persistentDataPath, "Options.sav"); }
    }

    /// <summary>
    /// A player name may hold any character, so the file is named after a hash of it.
    /// </summary>
    private static string FarmPath(string name)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(name);
        return Path.Combine(Application.persistentDataPath, "Farm_" + BitConverter.ToString(Hash(bytes, bytes.Length)).Replace("-", string.Empty) + ".sav");
    }

    private static byte[] Hash(byte[] data, int length)
    {
        using (SHA256 sha = SHA256.Create())
        {
            return sha.ComputeHash(data, 0, length);
        }
    }

    private static BinaryWriter Create(string tag)
    {
        BinaryWriter w = new BinaryWriter(new MemoryStream());
        w.Write(tag);
        return w;
    }

    /// <summary>
    /// Seals what Create started with its hash and writes it. A failed write is logged and the
    /// game goes on.
    /// </summary>
    private static void Store(string path, BinaryWriter w)
    {
        w.Flush();
        MemoryStream stream = (MemoryStream)w.BaseStream;
        w.Write(Hash(stream.GetBuffer(), (int)stream.Length));
        try
        {
            File.WriteAllBytes(path, stream.ToArray());
        }
        catch (Exception ex)
        {
            Debug.Log("Saving failed " + ex);
        }
    }

    /// <summary>
    /// A reader placed after the tag, or null when the file is missing, unreadable, foreign or
    /// damaged.
    /// </summary>
    private static BinaryReader Open(string path, string tag)
    {
        try
        {
            if (File.Exists(path))
            {
                byte[] data = File.ReadAllBytes(path);
                int length = data.Length - HashSize;
                BinaryReader r = new BinaryReader(new MemoryStream(data, 0, length));
                if (Convert.ToBase64String(Hash(data, length)) == Convert.ToBase64String(data, length, HashSize) && r.ReadString() == tag)
                {
                    return r;
                }
            }
        }
        catch (Exception)
        {
            // A file too short for its hash, or one that cannot be read, counts as no save.
        }
        return null;
    }

    private static void WriteInts(BinaryWriter w, List<int> list)
    {
        w.Write(list.Count);
        foreach (int value in list)
        {
            w.Write(value);
        }
    }

    private static void WriteBools(BinaryWriter w, List<bool> list)
    {
        w.Write(list.Count);
        foreach (bool value in list)
        {
            w.Write(value);
        }
    }

    private static List<int> ReadInts(BinaryReader r)
    {
        List<int> list = new List<int>();
        for (int i = r.ReadInt32(); i > 0; i--)
        {
            list.Add(r.ReadInt32());
        }
        return list;
    }

    private static List<bool> ReadBools(BinaryReader r)
    {
        List<bool> list = new List<bool>();
        for (int i = r.ReadInt32(); i > 0; i--)
        {
            list.Add(r.ReadBoolean());
        }
        return list;
    }

    #endregion
}
