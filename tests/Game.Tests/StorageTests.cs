/*
 * Checks Storage, the prefix-keyed store the game writes to PlayerPrefs, together with
 * SharedModel, which keeps its data in it. Each test that needs persistence starts a second run on
 * the same data path and checks what the new Storage or SharedModel reads back. Values set without
 * Save are still readable in the same run, as the stream test shows.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityFramework.Utilites;
using Xunit;

namespace Game.Tests
{
    public class StorageTests
    {
        [Fact]
        public void SavedValueIsEncryptedAndReadBackOnTheNextRun()
        {
            var data = GameRun.NewDataPath();
            GameRun.Start(dataPath: data);
            var storage = new Storage("t");
            // Entries are kept under the prefix, so this one becomes the PlayerPrefs key
            // "t/scores". After Save, the stored string does not contain the plain text.
            storage.Set("scores", new List<string> { "secret" });
            storage.Save();
            Assert.DoesNotContain("secret", PlayerPrefs.GetString("t/scores"));

            GameRun.Start(dataPath: data);
            storage = new Storage("t");
            Assert.True(storage.Contains("scores"));
            Assert.Equal(new[] { "secret" }, storage.Get<List<string>>("scores"));
        }

        [Fact]
        public void RemoveAndClearDropValuesAndKeys()
        {
            var data = GameRun.NewDataPath();
            GameRun.Start(dataPath: data);
            var storage = new Storage("t");
            storage.Set("a", 1);
            storage.Set("b", 2);
            storage.Set("c", 3);
            // Remove before Save means the key is never written, so the next run does not see it.
            storage.Remove("a");
            storage.Save();
            Assert.False(PlayerPrefs.HasKey("t/a"));

            GameRun.Start(dataPath: data);
            storage = new Storage("t");
            Assert.False(storage.Contains("a"));
            Assert.Equal(2, storage.Get<int>("b"));
            // Clear drops the values and their PlayerPrefs keys at once, without a Save.
            storage.Clear();
            Assert.False(storage.Contains("b") || storage.Contains("c"));
            Assert.False(PlayerPrefs.HasKey("t/b") || PlayerPrefs.HasKey("t/c"));
        }

        [Fact]
        public void StreamRoundTrips()
        {
            GameRun.Start();
            var storage = new Storage("t");
            storage.Set("s", new MemoryStream(Encoding.UTF8.GetBytes("level 3")));
            var stream = storage.Get<Stream>("s");
            Assert.Equal("level 3", new StreamReader(stream).ReadToEnd());

            // Any bytes, including zero, must come back unchanged, not only text.
            var image = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0xFF, 0x00, 0xC3 };
            storage.Set("png", new MemoryStream(image));
            Assert.Equal(image, ((MemoryStream)storage.Get<Stream>("png")).ToArray());
        }

        [Fact]
        public void UnreadableSharedModelGivesDefaultsAndLogsAnError()
        {
            var log = GameRun.Start();
            // The "__k__" entry lists "__SharedModel" as a stored key, but its value cannot be
            // read. SharedModel then falls back to defaults and logs a line starting with "Error:
            // ".
            PlayerPrefs.SetString("SharedStorage/__k__", "__SharedModel");
            PlayerPrefs.SetString("SharedStorage/__SharedModel", "garbage");
            Assert.Equal(0, SharedModel.Instance.LaunchTimes);
            Assert.StartsWith("Error: ", log.ToString());
        }

        [Fact]
        public void SharedModelSurvivesARestartButNotItsCurrentFields()
        {
            var data = GameRun.NewDataPath();
            GameRun.Start(dataPath: data);
            // History and guide fields are saved and read back on the next run. CurrentKill
            // returns to 0.
            SharedModel.Instance.HistoryKill = 12;
            SharedModel.Instance.GuideShown = true;
            SharedModel.Instance.CurrentKill = 5;
            SharedModel.Instance.Save();

            GameRun.Start(dataPath: data);
            Assert.Equal(12, SharedModel.Instance.HistoryKill);
            Assert.True(SharedModel.Instance.GuideShown);
            Assert.Equal(0, SharedModel.Instance.CurrentKill);
        }
    }
}
