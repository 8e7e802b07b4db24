using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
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
            Assert.Equal(new[] { 1, 2, 3, 5 }, new[] { 1, 2, 3, 4 }.Select(id => ConfigModel.ZombieConfigs[id].Type));
            Assert.True(ConfigModel.LevelConfigs[1].Waves.Select(w => w.Id).Distinct().Count() >= 2);
        }
    }
}
