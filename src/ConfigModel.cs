/*
 * Loads the game's tuning data once from a spreadsheet stored as the "Config" text asset, and
 * publishes it through static fields. LoadConfig reads global values from the first row of the
 * "Other" sheet and builds gun entries keyed by ID. It joins each zombie row with its type's name
 * and description from "ZombieMeta", then reads one "LevelN" sheet per level up to the level
 * count. The dictionaries stay null until LoadConfig has run, so callers must load before reading
 * them. A load that throws partway leaves earlier fields set and the loaded flag false, so a later
 * call starts again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityUtilities;

/// <summary>
/// 配置表
/// </summary>
public class ConfigModel
{
    #region Variables

    // Scene
    public const string GuideScene = "GuideScene";
    public const string BirthScene = "birthplace";
    public const string GameScene = "GameScene";

    // Static variables
    public static float CrystalHp = 0f;
    public static float HeadShotRatio = 0f;
    public static int LevelCount = 0;
    public static float WaveInterval = 0f;
    public static Dictionary<int, GunConfigModel> GunConfigs = null;
    public static Dictionary<int, ZombieConfigModel> ZombieConfigs = null;
    public static Dictionary<int, LevelConfigModel> LevelConfigs = null;
    /// <summary>
    /// Set only after every sheet has been read, so a failed load can be retried.
    /// </summary>
    private static bool _isLoaded = false;

    #endregion

    #region Method

    /// <summary>
    /// 加载面板配置
    /// </summary>
    public static void LoadConfig()
    {
        // 防止被重复加载
        if (_isLoaded)
            return;
        // Resources.Load returns null when no "Config" asset exists under a Resources folder.
        var file = Resources.Load<TextAsset>("Config");
        if (file == null)
        {
            throw new System.Exception("Config file load failed.");
        }
        var book = ExcelManager.LoadExcel(file.bytes);
        // handle the excel is invalid
        if (book.Sheets.Count < 5 ||
            !book.Sheets.ContainsKey("Gun") ||
            !book.Sheets.ContainsKey("Zombie") ||
            !book.Sheets.ContainsKey("ZombieMeta") ||
            !book.Sheets.ContainsKey("Other") ||
            !book.Sheets.ContainsKey("Level1"))
        {
            throw new System.Exception("Config file is invalid.");
        }
        // Only row 0 of "Other" is read; any further rows are ignored.
        var tmpSheet = book.Sheets["Other"];
        CrystalHp = tmpSheet.Rows[0].GetFloat("CrystalHP");
        HeadShotRatio = tmpSheet.Rows[0].GetFloat("HeadShotRatio");
        LevelCount = tmpSheet.Rows[0].GetInt("Level");
        WaveInterval = tmpSheet.Rows[0].GetFloat("WaveInterval");

        // load gun config
        tmpSheet = book.Sheets["Gun"];
        GunConfigs = new Dictionary<int, GunConfigModel>();
        for (var i = 0; i < tmpSheet.Rows.Count; i++)
        {
            var configData = new GunConfigModel
            {
                Id = tmpSheet.Rows[i].GetInt("ID"),
                Name = tmpSheet.Rows[i].GetString("Name"),
                Description = tmpSheet.Rows[i].GetString("Description"),
                Range = tmpSheet.Rows[i].GetFloat("Range"),
                Damage = tmpSheet.Rows[i].GetFloat("Damage"),
                CoolDown = tmpSheet.Rows[i].GetFloat("CD"),
                Capacity = tmpSheet.Rows[i].GetInt("Capacity"),
            };
            // The indexer overwrites, so a repeated gun ID keeps the last row instead of throwing.
            GunConfigs[configData.Id] = configData;
        }
        // load zombie config
        tmpSheet = book.Sheets["ZombieMeta"];
        // Both maps are keyed by zombie type; a repeated type keeps its last row.
        var names = new Dictionary<int, string>();
        var descriptions = new Dictionary<int, string>();
        for (var i = 0; i < tmpSheet.Rows.Count; i++)
        {
            names[tmpSheet.Rows[i].GetInt("Type")] = tmpSheet.Rows[i].GetString("Name");
            descriptions[tmpSheet.Rows[i].GetInt("Type")] = tmpSheet.Rows[i].GetString("Description");
        }
        tmpSheet = book.Sheets["Zombie"];
        ZombieConfigs = new Dictionary<int, ZombieConfigModel>();
        for (var i = 0; i < tmpSheet.Rows.Count; i++)
        {
            // The names and descriptions lookups below throw KeyNotFoundException when this type
            // has no row in "ZombieMeta".
            var type = tmpSheet.Rows[i].GetInt("Type");
            var configData = new ZombieConfigModel
            {
                Id = tmpSheet.Rows[i].GetInt("ID"),
                Type = type,
                Name = names[type],
                Description = descriptions[type],
                Range = tmpSheet.Rows[i].GetFloat("Range"),
                Damage = tmpSheet.Rows[i].GetFloat("Damage"),
                CoolDown = tmpSheet.Rows[i].GetFloat("CD"),
                Hp = tmpSheet.Rows[i].GetFloat("HP"),
                MoveSpeed = tmpSheet.Rows[i].GetFloat("MoveSpeed"),
            };
            // A repeated zombie ID keeps the last row, as with guns.
            ZombieConfigs[configData.Id] = configData;
        }
        // load level config
        LevelConfigs = new Dictionary<int, LevelConfigModel>();
        // Levels are numbered from 1 through LevelCount inclusive; for example, Level = 3 reads
        // sheets Level1, Level2 and Level3, and Level = 0 leaves LevelConfigs empty.
        for (var levelId = 1; levelId < LevelCount + 1; levelId++)
        {
            LevelConfigs[levelId] = new LevelConfigModel
            {
                Id = levelId,
                Waves = new List<WaveConfigModel>(),
            };
            tmpSheet = book.Sheets["Level" + levelId];
            // Rows are appended in sheet order and are not grouped or sorted by their Wave value.
            for (var i = 0; i < tmpSheet.Rows.Count; i++)
            {
                var waveData = new WaveConfigModel
                {
                    Id = tmpSheet.Rows[i].GetInt("Wave"),
                    ZomieId = tmpSheet.Rows[i].GetInt("ZombieID"),
                    BirthPlace = tmpSheet.Rows[i].GetInt("BirthPlace"),
                    Timeline = tmpSheet.Rows[i].GetFloat("Timeline"),
                };
                LevelConfigs[levelId].Waves.Add(waveData);
            }
        }
        // Set last, so the guard at the top skips only a load that has fully finished.
        _isLoaded = true;
    }

    #endregion
}
