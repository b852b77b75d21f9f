/*
 * Drives the game through scripted rounds to check how cuts turn into experience, levels, chain
 * bonuses and unlocks, and how the trial's level gate, the ending and the save file behave. Each
 * script is an iterator handed to GameRun.Play, and every yielded object hands control back so the
 * game can move on. Set, Get and Call reach the game's fields and methods by name, and Until waits
 * for a condition within a step limit. Most scripts first slow the gauge and start a round, so
 * that Cut(0) lands a perfect five-object cut at speed 0.01. Saves() lets the save tests see what
 * reached the disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NinjaChop.Tests
{
    public class ProgressTests
    {
        // The save files the storage stand-in holds (under XDG_DATA_HOME, one folder a test).
        static string[] Saves()
        {
            // DoNotVerify returns the folder path even when it has not been created yet, so before
            // any save the Exists check below gives an empty array instead of an exception.
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "SavedGames");
            // AllDirectories finds SaveData.xml in any subfolder of SavedGames, so Length counts
            // the saves whatever folder the storage picks.
            return Directory.Exists(root) ? Directory.GetFiles(root, "SaveData.xml", SearchOption.AllDirectories) : new string[0];
        }

        [Fact]
        public void APerfectCutRollsUpExperienceAndChainBonusLevelsUpUnlocksAndAWeakerCutBreaksTheChain()
        {
            GameRun.Play(RewardScript);
        }

        static IEnumerable<object> RewardScript(GameRun run)
        {
            foreach (object o in run.SlowestGauge()) yield return o;
            foreach (object o in run.StartRound()) yield return o;
            // Exp 90 puts the first perfect cut just past the Level 2 threshold, and chain 1 makes
            // this cut the second of a chain.
            run.Set("Exp", 90);
            run.Set("chain", 1);
            // At speed 0.01 (bonus 0.3), Level 1: a perfect cut gives 5 x 5 x 5 x 0.3; a chain
            // of 2 then gives 2 x 30 x 0.3.
            int reward = (int)(5 * 5 * 5 * 0.3f);
            // Worked: reward is (int)37.5 = 37 and bonus is (int)(60 x 0.3f) = 18, so Exp runs 90,
            // then 127, then 145.
            int bonus = (int)(2 * 30 * 0.3f);
            foreach (object o in run.Cut(0)) yield return o;
            // Five objects cut shows that Cut(0) hit the window's centre.
            Assert.Equal(5, run.Get<int>("cutnumber"));
            // MilkPointGet is 1 while the cut's points roll into Exp and back at 0 after them, and
            // the unlock is awaited only then.
            foreach (object o in run.Until(() => run.Get<int>("MilkPointGet") == 1, 1000, "cut's milk points")) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("MilkPointGet") == 0, 1000, "milk points done")) yield return o;
            foreach (object o in run.Until(() => run.Get<bool[]>("ItemGet")[0], 1000, "neck unlocked")) yield return o;
            // After the level-up the neck row gains a part (GetNeckParts 3) and its new icon while
            // the body row stays at 2, so the one unlock went to the neck row.
            Assert.Equal(2, run.Get<int>("Level"));
            Assert.True(run.Get<bool>("LevelUPflag"));
            Assert.Equal(3, run.Get<int>("GetNeckParts"));
            Assert.True(run.Get<bool[]>("NewIcon_neck")[2]);
            Assert.Equal(2, run.Get<int>("GetBodyParts"));
            // MilkPointGet 2 is the chain bonus phase; at that point Exp holds only the cut's
            // reward and every ItemGet flag is already clear again.
            foreach (object o in run.Until(() => run.Get<int>("MilkPointGet") == 2, 2000, "chain bonus")) yield return o;
            Assert.Equal(90 + reward, run.Get<int>("Exp"));
            Assert.DoesNotContain(true, run.Get<bool[]>("ItemGet"));
            // By SuccessCount 170 the bonus has rolled up: 127 + 18 = 145.
            foreach (object o in run.Until(() => run.Get<int>("SuccessCount") >= 170, 2000, "bonus rolled up")) yield return o;
            Assert.Equal(90 + reward + bonus, run.Get<int>("Exp"));
            Assert.Equal(2, run.Get<int>("chain"));
            Assert.Equal(2, run.Get<int>("MAXchain"));

            // The next round: a cut inside the window but off its centre.
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 6, 3000, "next gauge")) yield return o;
            // OffCentre gives a stop inside the window but away from its centre, so fewer than
            // five objects fall, the chain drops to 0 and MAXchain keeps its best of 2.
            foreach (object o in run.Cut(run.OffCentre())) yield return o;
            foreach (object o in run.Until(() => run.Get<bool>("ChainBreak"), 1000, "chain break")) yield return o;
            Assert.InRange(run.Get<int>("cutnumber"), 1, 4);
            Assert.Equal(0, run.Get<int>("chain"));
            foreach (object o in run.Until(() => !run.Get<bool>("ChainBreak"), 1000, "chain break done")) yield return o;
            Assert.Equal(2, run.Get<int>("MAXchain"));
        }

        [Fact]
        public void TheTrialStopsAtLevel20AndItsGateAsksToBuyThenExits()
        {
            // The callback checks that the game exited by itself after the buy prompt and that no
            // save file was written, with Guide.SimulateTrialMode left as it is.
            GameRun.Play(TrialScript, run =>
            {
                Assert.True(run.ExitedByGame);
                Assert.Empty(Saves());
            });
        }

        static IEnumerable<object> TrialScript(GameRun run)
        {
            // 1890 + 37 from a perfect cut would be 1927, past the trial's cap of 1900 at Level
            // 20.
            run.Set("Exp", 1890);
            foreach (object o in run.SlowestGauge()) yield return o;
            foreach (object o in run.StartRound()) yield return o;
            foreach (object o in run.Cut(0)) yield return o;
            foreach (object o in run.Until(() => run.Get<bool>("TrialOnlyMode"), 3000, "trial gate")) yield return o;
            // ExpAf holds the uncapped total while Exp stops at 1900.
            Assert.True(run.Get<int>("ExpAf") > 1900);
            Assert.Equal(1900, run.Get<int>("Exp"));
            Assert.Equal(20, run.Get<int>("Level"));
            foreach (object o in run.Wait(60)) yield return o;
            // The gate holds the round and shows the buy prompt until A/X.
            Assert.Equal(1, run.Get<int>("GameMode"));
            // TrialAlpha at 1 means the buy prompt is fully shown.
            Assert.Equal(1f, run.Get<float>("TrialAlpha"));
            // A answers the prompt, and the 60 steps after it give the game time to exit, which
            // the callback checks.
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            foreach (object o in run.Wait(60)) yield return o;
        }

        [Fact]
        public void TheFullGameSavesAtARoundsEndAndTheNextGameLoadsIt()
        {
            // With trial simulation off the full game writes its save; both Play calls run with it
            // off, the second as a fresh game that reads the first one's file.
            Guide.SimulateTrialMode = false;
            GameRun.Play(SaveScript);
            GameRun.Play(LoadScript);
        }

        static IEnumerable<object> SaveScript(GameRun run)
        {
            run.Set("Exp", 90);
            foreach (object o in run.SlowestGauge()) yield return o;
            foreach (object o in run.StartRound()) yield return o;
            Assert.Empty(Saves());
            foreach (object o in run.Cut(0)) yield return o;
            // The save appears only once SuccessCount is past 300, at the round's end and not at
            // the cut.
            foreach (object o in run.Until(() => Saves().Length == 1, 3000, "save written")) yield return o;
            Assert.True(run.Get<int>("SuccessCount") > 300);
        }

        static IEnumerable<object> LoadScript(GameRun run)
        {
            // Exp 90 and a perfect cut at speed 0.01: 127, Level 2, the first neck unlocked.
            Assert.True(run.Get<bool>("TitleMode"));
            // These are read on the new game's first step, before any input, so they can only come
            // from the loaded save; GaugeSPEED shows the slowed gauge is saved as well.
            Assert.Equal(127, run.Get<int>("Exp"));
            Assert.Equal(2, run.Get<int>("Level"));
            Assert.Equal(3, run.Get<int>("GetNeckParts"));
            Assert.True(run.Get<bool[]>("NewIcon_neck")[2]);
            Assert.Equal(0.01f, run.Get<float>("GaugeSPEED"));
            yield break;
        }

        [Fact]
        public void Level100PlaysTheEndingSavesAndPlayGoesOn()
        {
            Guide.SimulateTrialMode = false;
            GameRun.Play(EndingScript);
        }

        static IEnumerable<object> EndingScript(GameRun run)
        {
            // 9890 + 37 is capped at 9900 and Level 100, which sets off the ending.
            run.Set("Exp", 9890);
            foreach (object o in run.SlowestGauge()) yield return o;
            foreach (object o in run.StartRound()) yield return o;
            foreach (object o in run.Cut(0)) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("SuccessCount") == 500, 3000, "ending")) yield return o;
            Assert.Equal(9900, run.Get<int>("Exp"));
            Assert.Equal(100, run.Get<int>("Level"));
            // The ending fades the character to 0, raises the clear picture through endalpha, then
            // returns to GameMode 1 with the character back at full alpha and ENDING set.
            foreach (object o in run.Until(() => run.Get<float>("MainAlpha") == 0, 1000, "character faded out")) yield return o;
            foreach (object o in run.Until(() => run.Get<float>("endalpha") > 0, 1000, "clear picture")) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 1, 3000, "faded back in")) yield return o;
            Assert.Equal(1f, run.Get<float>("MainAlpha"));
            Assert.Equal(1, run.Get<int>("ENDING"));
            SaveData saved;
            // The file on disk, read back with the same SaveData type, must already hold ENDING 1
            // and the capped Exp.
            using (Stream stream = File.OpenRead(Saves()[0]))
            {
                saved = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(stream);
            }
            Assert.Equal(1, saved.ENDING);
            Assert.Equal(9900, saved.Exp);
            // Play goes on after the ending: a new gauge follows.
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 6, 2000, "next gauge")) yield return o;
        }

        [Fact]
        public void GaugeTurnsAtItsEndsAndUnlocksTakeTheRowsInTurn()
        {
            GameRun.Play(RulesScript);
        }

        static IEnumerable<object> RulesScript(GameRun run)
        {
            // The gauge runs between 0 and 3 and turns at each end.
            for (int i = 0; i < 7; i++)
            {
                // Seven presses raise the gauge speed to 0.1, so several turns fit into 150 steps.
                foreach (object o in run.Tap(Buttons.RightShoulder)) yield return o;
            }
            foreach (object o in run.StartRound()) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 6, 1000, "live gauge")) yield return o;
            bool arrow = false;
            int turns = 0;
            // Each yield return null below is one step; a turn shows as a flip of GaugeArrow, and
            // on that step the gauge must sit exactly on its end, 3 when the arrow is set and 0
            // when it is clear.
            for (int i = 0; i < 150; i++)
            {
                float gauge = run.Get<float>("GaugeCount");
                Assert.InRange(gauge, 0f, 3f);
                if (run.Get<bool>("GaugeArrow") != arrow)
                {
                    arrow = !arrow;
                    Assert.Equal(arrow ? 3f : 0f, gauge);
                    turns++;
                }
                yield return null;
            }
            Assert.True(turns >= 2);

            // Unlocks take the rows in turn (neck, body, hand, skirt, socks, boots, milk, camera,
            // special stage), skipping full rows and the camera row while its next preset needs
            // a part still locked (preset 2 needs socks 4, preset 3 socks 5).
            StringBuilder rows = new StringBuilder();
            // Get returns the game's own array, so clearing it here clears the game's flags, and
            // the one true entry after UnlockNext names the row it unlocked.
            bool[] itemGet = run.Get<bool[]>("ItemGet");
            for (int i = 0; i < 40; i++)
            {
                Array.Clear(itemGet);
                run.Call("UnlockNext");
                // A call that unlocks nothing leaves every flag false and adds no digit: the 34
                // digits expected show that 6 of the 40 calls found nothing left to unlock.
                if (Array.IndexOf(itemGet, true) >= 0)
                {
                    rows.Append(Array.IndexOf(itemGet, true));
                }
            }
            // Each group is one pass over the rows, and rows drop out as they fill; row 6 never
            // appears and row 2 only in the first pass.
            Assert.Equal("012345789" + "01345789" + "013459" + "0134859" + "4889", rows.ToString());
            // After all 40 calls the camera row holds 5 and the socks row 6.
            Assert.Equal(5, run.Get<int>("GetCamera"));
            Assert.Equal(6, run.Get<int>("GetSoxParts"));
        }
    }
}
