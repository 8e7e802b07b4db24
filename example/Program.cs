/*
 * Sets up the simulated device from command-line flag and value pairs, registers and loads the
 * Splash scene, then reads commands from standard input one line at a time. It drives Player and
 * Host with each command and prints a status summary after it. Status reads the live objects that
 * Scenes builds, finding several by the names given there and one private field by reflection, so
 * it depends on those names. Input ends on "quit" or at the end of input, and both paths quit the
 * host and return 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The start: sets the device's values, loads Splash and plays the typed commands, printing
    /// after each what the player would see.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var referrer = string.Empty;
            var data = "game-data";
            // Arguments are read as pairs, and i + 1 < Length stops before a trailing flag with no
            // value. For example, with "--data x --platform" the loop reads --data at i = 0 and
            // then stops at i = 2, since 3 < 3 fails. An unknown flag is skipped together with the
            // word after it.
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--referrer":
                        referrer = args[i + 1];
                        break;
                    case "--platform":
                        // Enum.Parse throws on a name RuntimePlatform does not define, before any
                        // scene is loaded.
                        Host.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
                        break;
                    case "--data":
                        data = args[i + 1];
                        break;
                }
            }
            Host.SetDataPath(Path.GetFullPath(data));
            Host.AndroidAnswers["com.unityutilities.PackageManager.getInstallReferrer"] = referrer;
            // The builders must be registered before LoadScene("Splash") names one of them.
            Scenes.Register();
            SceneManager.LoadScene("Splash");
            // Runs one frame of 1/30 s so the loaded scene is running before the first command is
            // read.
            Host.Step(Player.FrameTime);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Empty entries are dropped, so "look  10   20" gives three words. Blank lines and
                // lines whose first word starts with # are skipped without an echo or a status.
                var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                switch (words[0])
                {
                    case "wait":
                        // The wait is always run in real time, so network answers arrive as they
                        // would on a device.
                        Player.Wait(float.Parse(words[1], CultureInfo.InvariantCulture), true);
                        break;
                    case "look":
                        float yaw, pitch;
                        // Two numbers give a yaw and a pitch. Anything else sends the first
                        // argument as a name, so "look 10 abc" fails the second parse and then
                        // looks for an object named "10".
                        if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out yaw)
                            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out pitch))
                        {
                            Player.Look(yaw, pitch);
                        }
                        else if (!Player.Look(words[1]))
                        {
                            // Player.Look keeps the name followed even when nothing matches, so a
                            // later wait turns the gaze to the object once it exists.
                            Console.WriteLine("nothing named " + words[1]);
                        }
                        break;
                    case "back":
                        Host.PressKey(KeyCode.Escape);
                        // Escape stands for the Android back key. Wait(1/30) runs exactly one
                        // frame, because the loop stops once elapsed reaches 1/30, which is past
                        // 1/30 − 1/60.
                        Player.Wait(Player.FrameTime);
                        break;
                    case "pause":
                        Host.Pause(true);
                        break;
                    case "resume":
                        Host.Pause(false);
                        break;
                    case "quit":
                        Host.Quit();
                        return 0;
                    default:
                        Console.WriteLine("commands: wait SECONDS, look YAW PITCH, look NAME, back, pause, resume, quit");
                        // An unknown command prints the usage and skips the status line.
                        continue;
                }
                Console.WriteLine(Status());
            }
            Host.Quit();
            return 0;
        }

        /// <summary>
        /// What the player would see, in a few lines.
        /// </summary>
        public static string Status()
        {
            // The scenes line is always printed. The game lines are added only while
            // GameSceneController.Instnace is set.
            var lines = new List<string> { "scenes: " + string.Join(", ", Host.LoadedScenes) };
            var game = GameSceneController.Instnace;
            if (game != null)
            {
                var shared = SharedModel.Instance;
                lines.Add(string.Format("game: {0}, wave {1} (best {2}), kills {3} (best {4})",
                    shared.GameState, shared.CurrentWave, shared.HistoryWave, shared.CurrentKill, shared.HistoryKill));
                var crystal = GameObject.Find("shuijing").GetComponent<CrystalController>();
                var lit = 0;
                foreach (var kedu in crystal.Kedu)
                {
                    // A mark counts as lit unless its _TintColor equals BrokenColor. With the nine
                    // marks Scenes builds, "lit 6/9" means three show the broken color.
                    lit += kedu.material.GetColor("_TintColor") == crystal.BrokenColor ? 0 : 1;
                }
                // Reads the private field _currentHp by reflection, so the name must match that
                // field exactly.
                var hp = typeof(CrystalController).GetField("_currentHp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(crystal);
                lines.Add(string.Format(CultureInfo.InvariantCulture, "crystal: hp {0}/{1}, lit {2}/{3}", hp, ConfigModel.CrystalHp, lit, crystal.Kedu.Length));
                var zombies = new List<string>();
                foreach (var zombie in UnityEngine.Object.FindObjectsOfType<AttackableTargetController>())
                {
                    var melee = zombie as ZombieActionController;
                    var ranged = zombie as RangedZombieActionController;
                    if (melee == null && ranged == null)
                    {
                        continue;
                    }
                    var position = zombie.transform.position;
                    // Hp reads "dead" once IsDied is set, otherwise Properties.Hp from whichever
                    // cast matched. The position is printed to one decimal.
                    zombies.Add(string.Format(CultureInfo.InvariantCulture, "{0} hp {1} at ({2:F1}, {3:F1}, {4:F1})", zombie.name,
                        zombie.IsDied ? "dead" : (melee != null ? melee.Properties.Hp : ranged.Properties.Hp).ToString(CultureInfo.InvariantCulture),
                        position.x, position.y, position.z));
                }
                lines.Add("zombies: " + (zombies.Count == 0 ? "none" : string.Join("; ", zombies)));
                var splatters = new List<string>();
                foreach (var side in new[] { "L", "R" })
                {
                    if (Player.Find("greenshiteffect_2_" + side).GetComponent<Image>().enabled)
                    {
                        splatters.Add(side);
                    }
                }
                lines.Add(string.Format("splatters: {0}, gray: {1}", splatters.Count == 0 ? "none" : string.Join(" ", splatters),
                    game.GrayScreenEffect.enabled ? "on" : "off"));
                if (game.GameoverLayer.activeSelf)
                {
                    // A left-eye button whose x scale is above 1.1 counts as under the crosshair,
                    // and Play is checked before Quit. So a Play scale of 1.2 prints "Play"
                    // whatever Quit's scale is.
                    var button = Player.Find("Left/Play").localScale.x > 1.1f ? "Play" : Player.Find("Left/Quit").localScale.x > 1.1f ? "Quit" : "nothing";
                    // The fill is reported as 0 when no CrosshairLeft/Loading object exists.
                    var fill = Player.Find("CrosshairLeft/Loading");
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "game over: {0} under the crosshair, fill {1:F2}", button,
                        fill == null ? 0 : fill.GetComponent<Image>().fillAmount));
                }
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
