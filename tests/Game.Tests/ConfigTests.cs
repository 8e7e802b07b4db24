/*
 * Checks ConfigModel against the Config.bytes workbook copied next to the test binaries. The first
 * test reads the shipped values back. The second test breaks the file on disk, expecting a
 * different exception message for a missing file and for a missing sheet. It restores the file in
 * a finally block, then shows that a level pointing past the scene's birth places stops the game.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests
    {
        private static readonly string ConfigPath = Path.Combine(AppContext.BaseDirectory, "Resources", "Config.bytes");

        [Fact]
        public void ShippedWorkbookFillsEveryTable()
        {
            GameRun.Start();
            ConfigModel.LoadConfig();
            Assert.Equal(100f, ConfigModel.CrystalHp);
            Assert.Equal(2f, ConfigModel.HeadShotRatio);
            Assert.Equal("Ak47", ConfigModel.GunConfigs[(int)GunType.Ak47].Name);
            // Ids 1 to 4 map to types 1, 2, 3 and 5, so a zombie's type is not simply its id.
            Assert.Equal(new[] { 1, 2, 3, 5 }, new[] { 1, 2, 3, 4 }.Select(id => ConfigModel.ZombieConfigs[id].Type));
            Assert.True(ConfigModel.LevelConfigs[1].Waves.Select(w => w.Id).Distinct().Count() >= 2);
        }

        [Fact]
        public void MissingWorkbookOrSheetThrowsAndABirthPlacePastTheScenesListsStopsTheGame()
        {
            var log = GameRun.Start();
            var shipped = File.ReadAllBytes(ConfigPath);
            try
            {
                File.Delete(ConfigPath);
                // With the file gone, LoadConfig throws a plain Exception with this exact message.
                Assert.Equal("Config file load failed.", Assert.Throws<Exception>(() => ConfigModel.LoadConfig()).Message);
                using (var renamed = new MemoryStream())
                {
                    renamed.Write(shipped, 0, shipped.Length);
                    // The archive writes its changes when it is disposed, and leaveOpen keeps the
                    // MemoryStream alive. The copy is therefore read only after this using ends.
                    using (var zip = new ZipArchive(renamed, ZipArchiveMode.Update, true))
                    {
                        var entry = zip.GetEntry("xl/workbook.xml");
                        string workbook;
                        using (var reader = new StreamReader(entry.Open()))
                        {
                            workbook = reader.ReadToEnd();
                        }
                        // The entry is deleted and recreated because its text is replaced whole.
                        // Renaming the sheet Level1 to Level9 leaves the workbook without the
                        // sheet the loader asks for.
                        entry.Delete();
                        using (var writer = new StreamWriter(zip.CreateEntry("xl/workbook.xml").Open()))
                        {
                            writer.Write(workbook.Replace("\"Level1\"", "\"Level9\""));
                        }
                    }
                    File.WriteAllBytes(ConfigPath, renamed.ToArray());
                }
                Assert.Equal("Config file is invalid.", Assert.Throws<Exception>(() => ConfigModel.LoadConfig()).Message);
            }
            finally
            {
                // The shipped bytes are put back even if an assertion fails, so later tests load
                // the real workbook.
                File.WriteAllBytes(ConfigPath, shipped);
            }

            GameRun.Load("GameScene");
            // Emptying the ranged birth places makes the level refer to places that no longer
            // exist. One frame later the error is logged.
            UnityEngine.Object.FindObjectsOfType<GameSceneController>()[0].ZombieRangedBirthPlaces.Clear();
            Player.Wait(Player.FrameTime);
            Assert.Contains("Level config has some error.", log.ToString());
        }
    }
}
