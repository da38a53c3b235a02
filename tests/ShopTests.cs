/*
 * End-to-end xUnit tests that drive the plugin through Server: each types console lines (connect,
 * say, damage, spawn, status and plugin commands) into a fresh server process, then checks the
 * printed lines, the rewritten sv_config.ini copy and the balance stored in the database. Seeding
 * with Store and reading with Stored go straight to the Points table, so every player gets a new
 * XUID to stay clear of rows left by other tests. Tests that must edit the config mid-run or wait
 * for delayed output hold a Server themselves instead of using Run.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using static mw3shop.Tests.Server;

namespace mw3shop.Tests
{
    // Each test plays the server stand-in with the plugin against MariaDB; every player gets a new XUID.
    public class ShopTests
    {
        /// <summary>
        /// The config gains a section with one set price and one blank one; after loading, the set
        /// price stays at 1200, while the blank one and one not listed at all get 550 and 17500.
        /// </summary>
        [Fact]
        public void Load_PrintsTheBannerAndFillsOnlyBlankSettings()
        {
            using var server = new Server(c => c + "[MW3SHOP]\nbarrettCost=1200\nscarCost=\n");
            Assert.Contains("[*] Плагин загружен!", server.Quit());
            string config = File.ReadAllText(server.Config);
            Assert.Contains("barrettCost=1200", config);
            Assert.Contains("scarCost=550", config);
            Assert.Contains("AC130_25mmCost=17500", config);
        }

        /// <summary>
        /// With a wrong password the plugin must stop before its banner, never answer shop_sets and
        /// write no settings; the pause gives any later output time to appear before quitting.
        /// </summary>
        [Fact]
        public void Load_StopsWhenTheDatabaseRefusesTheLogin()
        {
            using var server = new Server(c => c.Replace("PASSWORD=mw3shop", "PASSWORD=wrong"));
            server.Send("shop_sets");
            Thread.Sleep(1100);
            string output = server.Quit();
            Assert.Contains("Access denied for user", output);
            Assert.DoesNotContain("Плагин загружен", output);
            Assert.DoesNotContain("Перки", output);
            Assert.DoesNotContain("MW3SHOP", File.ReadAllText(server.Config));
        }

        /// <summary>
        /// Stored(fresh) being 0 rather than null proves that joining inserted a row for the new
        /// player.
        /// </summary>
        [Fact]
        public void Join_NewPlayerGetsARowAtZeroAndAKnownOneHisStoredPoints()
        {
            string fresh = NewXuid(), known = NewXuid();
            Store(known, 350);
            string output = Run($"connect 0 {fresh} allies Ivan", $"connect 1 {known} axis Petr", "say 0 !mypoints", "say 1 !mypoints");
            Assert.Contains("Ivan connected", output);
            Assert.Contains("[Ivan bold] ^2Твои очки: 0", output);
            Assert.Contains("[Petr bold] ^2Твои очки: 350", output);
            Assert.Equal(0, Stored(fresh));
        }

        /// <summary>
        /// 150 damage on 100 health is lethal; health ending at -50 also shows the plugin passed
        /// the damage on unchanged.
        /// </summary>
        [Fact]
        public void KillAward_LethalHitOnTheOtherTeamPaysTheAttacker100()
        {
            string xuid = NewXuid();
            string output = Run($"connect 0 {xuid} allies Ivan", $"connect 1 {NewXuid()} axis Petr", "damage 0 1 gun 150", "status");
            Assert.Contains("[Ivan bold] ^5У тебя уже ^1100^5 очков", output);
            Assert.Contains("Petr team=AXIS health=-50/100", output);
            Assert.Equal(100, Stored(xuid));
        }

        /// <summary>
        /// The first hit is lethal but on a teammate, the second is Ivan on himself, and the third
        /// leaves Petr at 100 - 30 = 70; none of them pays.
        /// </summary>
        [Fact]
        public void KillAward_TeammateSelfAndNonLethalHitsPayNothing()
        {
            string xuid = NewXuid();
            string output = Run($"connect 0 {xuid} allies Ivan", $"connect 1 {NewXuid()} allies Oleg", $"connect 2 {NewXuid()} axis Petr",
                "damage 0 1 gun 150", "damage 0 0 gun 150", "damage 0 2 gun 30", "status");
            Assert.DoesNotContain("очков", output);
            Assert.Contains("Petr team=AXIS health=70/100", output);
            Assert.Equal(0, Stored(xuid));
        }

        /// <summary>
        /// Each spawn restores Petr's health, so all 102 hits kill. The announcement must appear
        /// once both in chat and in bold, and exactly 100 kill lines must come before its first
        /// appearance, so it follows the 100th kill and not a later one.
        /// </summary>
        [Fact]
        public void HundredKills_AnnouncedToEveryoneOnceAtExactly100()
        {
            var lines = new List<string> { $"connect 0 {NewXuid()} allies Ivan", $"connect 1 {NewXuid()} axis Petr" };
            for (int i = 0; i < 102; i++) lines.AddRange(new[] { "damage 0 1 gun 150", "spawn 1" });
            string output = Run(lines.ToArray());
            Assert.Single(Regex.Matches(output, @"\[all\] Ivan набил уже \^3 100 килов!"));
            Assert.Single(Regex.Matches(output, @"\[all bold\] Ivan набил уже \^3 100 килов!"));
            Assert.Equal(100, Regex.Matches(output.Substring(0, output.IndexOf("набил")), "Ivan killed Petr").Count);
        }

        /// <summary>
        /// Every answer is bold to the sender alone, and no message goes on to chat.
        /// </summary>
        [Fact]
        public void InfoCommands_AnswerTheSenderOnly()
        {
            string output = Run($"connect 0 {NewXuid()} allies Ivan", "say 0 !z_info", "say 0 !tut", "say 0 !mypoints", "say 0 !credits");
            Assert.Contains("[Ivan bold] ^2This is zombie survival.", output);
            Assert.Contains("[Ivan bold] ^2Что-бы открыть магазин введите !shop.", output);
            Assert.Contains("[Ivan bold] ^2Твои очки: 0", output);
            Assert.Contains("[Ivan bold] ^2Создатель TelvoVan", output);
            Assert.DoesNotContain("chat]", output);
        }

        /// <summary>
        /// A message that is no command must reach chat unchanged.
        /// </summary>
        [Fact]
        public void Chat_OtherMessagesGoOnAsUsual()
        {
            Assert.Contains("[all chat] Ivan: привет всем", Run($"connect 0 {NewXuid()} allies Ivan", "say 0 привет всем"));
        }

        /// <summary>
        /// Allies are pointed to !weapons and Axis get their own list; the spectator gets no reply
        /// and his message never reaches chat. !weapons is refused to Axis, and !perks shows each
        /// team its own prices.
        /// </summary>
        [Fact]
        public void Menus_FollowTheTeam()
        {
            string output = Run($"connect 0 {NewXuid()} allies Ivan", $"connect 1 {NewXuid()} axis Petr", $"connect 2 {NewXuid()} spectator Gleb",
                "say 0 !shop", "say 1 !shop", "say 2 !shop", "say 0 !weapons", "say 1 !weapons", "say 0 !perks", "say 1 !perks", "say 1 !7");
            Assert.Contains("[Ivan tell] ^1Ведите !weapons", output);
            Assert.Contains("[Petr tell] ^3!emp ^2[50]", output);
            Assert.Contains("^3!ammo ^2[5000]", output);
            Assert.DoesNotContain("[Gleb", output);
            Assert.DoesNotContain("Gleb: ", output);
            Assert.Contains("[Ivan tell] !1^7-^2ПП", output);
            Assert.Contains("[Petr tell] ^1Зомби не могут", output);
            Assert.Contains("[Ivan tell] ^3!fm^2[450]", output);
            Assert.Contains("[Petr tell] ^3!cb^2[250]", output);
            Assert.Contains("[Petr tell] ^3!ak47a^7[10000]", output);
        }

        /// <summary>
        /// WaitFor makes sure the first menu was printed before the price is edited; the second
        /// request must show the new price without a restart.
        /// </summary>
        [Fact]
        public void Menus_ReadPricesAgainOnEveryMessage()
        {
            using var server = new Server();
            server.Send($"connect 0 {NewXuid()} allies Ivan", "say 0 !1");
            server.WaitFor("[Ivan tell] ^3!11^2[500]");
            File.WriteAllText(server.Config, File.ReadAllText(server.Config).Replace("mp5Cost=500", "mp5Cost=123"));
            server.Send("say 0 !1");
            string output = server.Quit();
            Assert.Contains("[Ivan tell] ^3!11^2[500]", output);
            Assert.Contains("[Ivan tell] ^3!11^2[123]", output);
        }

        /// <summary>
        /// The balance is seeded at exactly the price, so a sale leaves 0. Status prints a clip
        /// plus stock as ammo=200+0, and equipment or offhand as name x count: claymore_mpx2 is
        /// claymore_mp with 2, and nonex0/THROWINGKNIFE is no offhand weapon, 0 ammo, of type
        /// THROWINGKNIFE. Health above the maximum, 250/100, is kept until the next spawn.
        /// </summary>
        [Theory]
        [InlineData("allies", "!11", 500, "primary=iw5_mp5_mp current=iw5_mp5_mp akimbo=False/False ammo=200+0")]
        [InlineData("allies", "!ak47a", 10000, "primary=iw5_ak47_mp current=none akimbo=True/False ammo=1034+0")]
        [InlineData("allies", "!59", 17500, "primary=ac130_25mm_mp current=none akimbo=False/False ammo=0+9999")]
        [InlineData("allies", "!10", 4000, "health=250/100")]
        [InlineData("allies", "!ammo", 100, "ammo=200+0")]
        [InlineData("allies", "!65", 420, "equipment=claymore_mpx2")]
        [InlineData("allies", "!fm", 450, "perks=specialty_fastermelee")]
        [InlineData("axis", "!60", 5000, "health=2500/2500")]
        [InlineData("axis", "!ammo", 5000, "primary=iw5_p99_mp current=iw5_p99_mp akimbo=False/False ammo=12+0 secondaryclip=12")]
        [InlineData("axis", "!emp", 50, "offhand=emp_grenade_mpx2")]
        [InlineData("axis", "!9", 3000, "equipment=semtex_mpx1")]
        [InlineData("axis", "!tk", 1500, "equipment=throwingknife_mpx1 offhand=nonex0/THROWINGKNIFE")]
        [InlineData("axis", "!s", 200, "perks=specialty_stalker")]
        public void Purchase_EquipsThePlayerAndChargesThePrice(string team, string command, int price, string equipped)
        {
            string xuid = NewXuid();
            Store(xuid, price);
            string output = Run($"connect 0 {xuid} {team} Ivan", "say 0 " + command, "status");
            Assert.Contains(equipped, output);
            Assert.DoesNotContain("[all chat]", output);
            Assert.Equal(0, Stored(xuid));
        }

        /// <summary>
        /// 499 is one point below the 500 price, so nothing is charged or equipped.
        /// </summary>
        [Fact]
        public void Purchase_BelowThePriceIsRefusedWithoutCharge()
        {
            string xuid = NewXuid();
            Store(xuid, 499);
            string output = Run($"connect 0 {xuid} allies Ivan", "say 0 !11", "status");
            Assert.Contains("[Ivan bold] ^1Не хватает очков!", output);
            Assert.Contains("primary=none", output);
            Assert.Equal(499, Stored(xuid));
        }

        /// <summary>
        /// The price is blanked only after the join, so joining reads an intact config; the
        /// purchase must then print an error line to the buyer, equip nothing and charge nothing.
        /// </summary>
        [Fact]
        public void Purchase_WithABlankPriceShowsTheErrorAndSellsNothing()
        {
            string xuid = NewXuid();
            Store(xuid, 1000);
            using var server = new Server();
            server.Send($"connect 0 {xuid} allies Ivan");
            server.WaitFor("Ivan connected");
            File.WriteAllText(server.Config, File.ReadAllText(server.Config).Replace("mp5Cost=500", "mp5Cost="));
            server.Send("say 0 !11", "status");
            string output = server.Quit();
            Assert.Contains("[Ivan] [^1DEV^7]: ", output);
            Assert.Contains("primary=none", output);
            Assert.Equal(1000, Stored(xuid));
        }

        /// <summary>
        /// Commands for the other team's goods are not handled, so they fall through to chat and
        /// both balances stay at 20000.
        /// </summary>
        [Fact]
        public void Purchase_GoodsOfTheOtherTeamAreNotSold()
        {
            string allied = NewXuid(), axis = NewXuid();
            Store(allied, 20000);
            Store(axis, 20000);
            string output = Run($"connect 0 {allied} allies Ivan", $"connect 1 {axis} axis Petr", "say 0 !emp", "say 1 !11");
            Assert.Contains("[all chat] Ivan: !emp", output);
            Assert.Contains("[all chat] Petr: !11", output);
            Assert.Equal(20000, Stored(allied));
            Assert.Equal(20000, Stored(axis));
        }

        /// <summary>
        /// Two separate server runs; a 100-damage hit takes 100 health to 0, which counts as a
        /// kill, and the second run must read that award back.
        /// </summary>
        [Fact]
        public void Persistence_ARestartGivesTheSameBalance()
        {
            string xuid = NewXuid();
            Run($"connect 0 {xuid} allies Ivan", $"connect 1 {NewXuid()} axis Petr", "damage 0 1 gun 100");
            Assert.Contains("[Ivan bold] ^2Твои очки: 100", Run($"connect 0 {xuid} allies Ivan", "say 0 !mypoints"));
        }

        /// <summary>
        /// The hint appears on every spawn; the bought perk survives the spawn only when
        /// clear_perks_onspawn is false.
        /// </summary>
        [Theory]
        [InlineData("true", false)]
        [InlineData("false", true)]
        public void Spawn_ShowsTheHintAndClearsPerksOnlyWhenSet(string clear, bool kept)
        {
            string xuid = NewXuid();
            Store(xuid, 300);
            string output = RunWith(c => c + "[MW3SHOP]\nclear_perks_onspawn=" + clear + "\n",
                $"connect 0 {xuid} allies Ivan", "say 0 !s", "spawn 0", "status");
            Assert.Contains("[Ivan bold] ^2Ведите ^1!shop^2 чтобы увидеть что можно купить за очки.", output);
            Assert.Equal(kept, output.Contains("perks=specialty_stalker"));
        }

        /// <summary>
        /// With no settings the defaults apply: perks on and kept after spawn. The second pause
        /// lets any repeated print appear, and the line-anchored matches require each switch to be
        /// printed exactly once as a whole line, with no other line starting with Перки.
        /// </summary>
        [Theory]
        [InlineData("", "Перки включены", "Перки не исчезают после спавна")]
        [InlineData("[MW3SHOP]\ndisable_perks=true\nclear_perks_onspawn=true\n", "Перки выключены", "Перки исчезают после спавна")]
        public void ShopSets_PrintsThePerkSwitchesOnce(string settings, string perks, string spawn)
        {
            using var server = new Server(c => c + settings);
            server.Send("map_restart");
            Thread.Sleep(1100);
            server.Send("shop_sets");
            server.WaitFor(spawn);
            Thread.Sleep(1100);
            string output = server.Quit();
            Assert.Single(Regex.Matches(output, "^" + perks + "$", RegexOptions.Multiline));
            Assert.Single(Regex.Matches(output, "^" + spawn + "$", RegexOptions.Multiline));
            Assert.Equal(2, Regex.Matches(output, "^Перки", RegexOptions.Multiline).Count);
        }
    }
}
