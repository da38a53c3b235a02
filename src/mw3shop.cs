/*
 * Runs a points shop on the game server. A kill on the other team earns 100 points for the
 * player's XUID, and chat commands spend those points on weapons, ammo, equipment, perks and
 * health. Points are kept in an observable dictionary, and its KeyModified handler writes each
 * changed value to the MySQL Points table over one connection opened at load. OnServerLoad opens
 * that connection, hooks the handler, fills in missing configuration defaults through setup, and
 * then starts a background loop that polls the host console window for a settings command. OnSay
 * reads every price from the configuration again on each message, so price edits apply without a
 * restart, and it branches on team so allies and axis get different menus and goods. AddKey loads
 * or creates a player's row and puts the XUID into the dictionary, and every lookup in the damage,
 * chat and spawn callbacks expects that entry to be there.
 */
using System;
using Addon;

using System.Threading;
using System.Timers;
using System.Runtime.InteropServices;
using MySql.Data.MySqlClient;
using DigitalIdeaSolutions.Collections.Generic;

namespace mw3shop
{
    /// <summary>
    /// Overrides the CPlugin server callbacks. All of its shared state is the points dictionary and
    /// the database connection declared just below, and every callback reaches it through these two
    /// fields.
    /// </summary>
    public class mw3shop : CPlugin
    {
        /// <summary>
        /// Holds the working copy of each player's points, keyed by XUID. Only AddKey reads from
        /// the table. After that, values change only in memory, and the KeyModified handler pushes
        /// each change to the database. A method that indexes an XUID that was never added here
        /// gets no value back.
        /// </summary>
        private ObservableDictionary<string, int> Points = new ObservableDictionary<string, int>();
        /// <summary>
        /// Opened once in OnServerLoad and kept open for the plugin's lifetime. Points_KeyModified
        /// and AddKey both use it. Connector/NET allows one open data reader per connection at a
        /// time, so AddKey closes each reader before it runs the next command.
        /// </summary>
        MySqlConnection connection;


        /// <summary>
        /// Win32 lookup of a top-level window by class name and title, with the strings marshalled
        /// as ANSI.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Ansi)]
        public static extern IntPtr FindWindow(String className, String windowName);

        /// <summary>
        /// Searches the child windows of parentHandle for the given class, starting after
        /// childAfter. Passing an earlier result as childAfter moves on to the next sibling of that
        /// class, which is how MW3Console reaches the second Edit control.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindowEx", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string lclassName, string windowTitle);

        /// <summary>
        /// The StringBuilder is marshalled as a writable character buffer, so text returned by the
        /// receiving window lands in it. The call waits at most uTimeout milliseconds for a reply.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessageTimeout", SetLastError = true)]
        public static extern int SendMessageTimeout(IntPtr hWnd, uint uMsg, uint wParam, System.Text.StringBuilder lParam, uint fuFlags, uint uTimeout, IntPtr lpdwResult);


       
        /// <summary>
        /// Awards points only for the hit that should end the victim's life: damage at least equal
        /// to the victim's current health, attacker and victim on different teams, and different
        /// XUIDs. Example: a victim at 30 health takes 45 from an enemy; 45 ≥ 30, so the attacker
        /// goes from 200 to 300 points.
        /// </summary>
        public override int OnPlayerDamaged(ServerClient Attacker, ServerClient Victim, string Weapon, int Damage)
        {
            // All three tests must pass, so a lethal hit on a teammate or a self-inflicted hit
            // earns nothing. Non-lethal hits never reach the award either.
            if (Damage >= Victim.Other.Health && Attacker.Team != Victim.Team && Victim.XUID != Attacker.XUID)
            {
                try
                {
                            // A read followed by a write through the indexer. The write is the
                            // change that the KeyModified handler turns into an UPDATE of the
                            // attacker's row.
                            Points[Attacker.XUID] += 100;
                            // Shows the total after the award, read back from the dictionary.
                            iPrintLnBold("^5У тебя уже ^1" + Points[Attacker.XUID] + "^5 очков", Attacker);
                            // After the award, a player at exactly 100 kills is announced to everyone.
                            unrealTournament(Attacker);
                }
                catch (Exception ex)
                {
                    // An exception from the lookup, the update or anything the update triggers
                    // shows up here as a chat line to the attacker and does not leave the damage
                    // callback.
                    iPrintLn("[^1DEV^7]: " + ex.Message, Attacker);
                }
            }

            // Returns the damage as received, so the shop never changes the hit itself.
            return Damage;
        }

        /// <summary>
        /// Returns the whole text of the host console window. It takes a window handle from a fixed
        /// address in this process and asks the second "Edit" child of that window for its text.
        /// </summary>
        private string MW3Console
        {
            get
            {
                // Marshal.ReadIntPtr reads a pointer-sized value from that address in this
                // process's memory. The value is used directly as the parent window for the child
                // searches.
                var hWnd = Marshal.ReadIntPtr(new IntPtr(0x5933A50)); // gets the handle to cmd.exe for the game
                /* We use that handle to find other handles in the conhost */
                var h1 = FindWindowEx(hWnd, IntPtr.Zero, "Edit", null);
                // Starting the search after h1 returns the next Edit child, so h2 is the second
                // one. If there is no second one, h2 is zero and the message below gets no text.
                var h2 = FindWindowEx(hWnd, h1, "Edit", null);
                // The buffer capacity matches the 9999999 passed as wParam, so WM_GETTEXT may copy
                // up to that many characters, including its terminator, without overrunning the
                // builder.
                var s = new System.Text.StringBuilder(9999999);

                /* Send a message that gets the contents of the console */
                SendMessageTimeout(h2, 0xD/* WM_GETTEXT */, 9999999, s, 10, 500, IntPtr.Zero);

                // If the message failed or timed out, the builder is still empty and an empty
                // string comes back. doConsole then sees one empty line and matches nothing.
                return s.ToString();
            }
        }

        /// <summary>
        /// Worker loop queued once from OnServerLoad on a thread-pool thread. It never returns, so
        /// it keeps that pool thread for the life of the server. The object parameter is there to
        /// fit the WaitCallback signature and is not read.
        /// </summary>
        public void doConsole(object x)
        {
            // These settings are read once before the loop starts, so edits made while the server
            // runs do not change what this loop reports until the plugin loads again.
            string disable_perks = GetServerCFG("mw3shop", "disable_perks", "");
            string disable_tk = GetServerCFG("mw3shop", "disable_tk", "");
            string clear_perks_onspawn = GetServerCFG("mw3shop", "clear_perks_onspawn", "");
            // Every pass takes a fresh copy of the entire console text and scans it all, then
            // waits half a second.
            while (true)
            {

                

                // Splitting on CRLF gives an empty last element when the text ends in a line
                // break. Example: "status\r\n]shop_sets\r\n" becomes ["status", "]shop_sets", ""],
                // which has Length 3.
                var c = MW3Console.Split(new[] { "\r\n" }, StringSplitOptions.None);
                // Starts at -1 because the counter is raised at the top of each pass, which gives
                // the first line index 0.
                int i = -1;
                foreach (var line in c)
                {
                    // Kept in step with foreach so the position test below can compare it with the
                    // array length.
                    i++;
                    // Needs the exact text, including the leading "]", on the second-to-last
                    // element. That is the last complete line when the console text ends in CRLF.
                    // In the example above, i = 1 and Length − 2 = 1, so it matches. Once more
                    // lines are printed after it, the same line is no longer second-to-last and is
                    // not reported again.
                    if (line == "]shop_sets" && i == c.Length - 2)
                    {
                        // Only the exact text "false" counts as perks enabled. An empty value or
                        // any other text prints the disabled line.
                        if (disable_perks == "false")
                        {
                            ServerPrint("Перки включены");
                        }
                        else
                        {
                            ServerPrint("Перки выключены");
                        }

                        // Only the exact text "true" reports that perks are cleared on spawn. This
                        // is the same test OnPlayerSpawned uses before it clears perks.
                        if (clear_perks_onspawn == "true")
                        {
                            ServerPrint("Перки исчезают после спавна");
                        }
                        else
                        {
                            ServerPrint("Перки не исчезают после спавна");
                        }
                        
                    }
                }
                // The half-second pause sets the polling rate. Each pass copies the whole console
                // again, so a shorter pause means more copying.
                Thread.Sleep(500);
            }
        }


        /// <summary>
        /// Does nothing each frame. All of the shop's work happens in chat, damage, spawn and load
        /// callbacks.
        /// </summary>
        public override void OnServerFrame()
        {
        }
        
     
        /// <summary>
        /// Startup order matters: connection first, because the handler and AddKey need it; then
        /// the handler, so later changes reach the table; then defaults; then the console worker.
        /// </summary>
        public override void OnServerLoad()
        {

            // Server, database, user and password come from the Shop section. Keys that are
            // missing become empty values inside the connection string.
            connection = new MySqlConnection(string.Format("SERVER={0};DATABASE={1};UID={2};PASSWORD={3};", GetServerCFG("Shop", "SERVER", string.Empty), GetServerCFG("Shop", "DB", string.Empty), GetServerCFG("Shop", "USER", string.Empty), GetServerCFG("Shop", "PASSWORD", string.Empty)));
            // Open throws if the server cannot be reached or refuses the login. Nothing here
            // catches that, so in that case the handler is not attached, the defaults are not
            // written and the worker is not started.
            connection.Open();
                ServerPrint("MySQL welcome by jalvatra loaded!");

            ServerPrint("\n");
            ServerPrint("<===Магазин для MW3===>");
            ServerPrint("[*] Настроить цену можно открыв sv_config.ini");
            ServerPrint("[*] Включить или Отключить перки можно в sv_config.ini");
            ServerPrint("[*] Напиши 'shop_sets' здесь, что-бы увидеть настройки");
            ServerPrint("[*] Создал TelvoVan, Спасибо BrideVex за помощь.");
            ServerPrint("[*] Перевёл talvano");
            ServerPrint("[*] Плагин загружен!");
            ServerPrint("<=======================================>");
            // Attached before any value can change, so every later change to Points raises an
            // UPDATE through the open connection.
            Points.KeyModified += Points_KeyModified;
            // Runs before the worker is queued, so the worker's one-time settings reads come after
            // these default writes.
            setup();
            // QueueUserWorkItem calls doConsole with a null state object on a pool thread. Load
            // then returns while the loop keeps running.
            ThreadPool.QueueUserWorkItem(doConsole);
        }

        /// <summary>
        /// Writes one changed value to the table by binding the new value and the XUID as
        /// parameters. If no row exists for that XUID, the UPDATE affects nothing and no row is
        /// created; only AddKey inserts rows. An exception from ExecuteNonQuery goes to the code
        /// that changed the value.
        /// </summary>
        void Points_KeyModified(object sender, KeyModifiedEventArgs<string, int> e)
        {
            var cmd = connection.CreateCommand();
            // Updates Point on every row whose XUID matches the key.
            cmd.CommandText = "UPDATE Points SET Point=@point WHERE XUID=@xuid";
            cmd.Parameters.AddWithValue("@point", e.NewValue);
            cmd.Parameters.AddWithValue("@xuid", e.Key);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// For each setting, writes the default only when the current value is empty, so values an
        /// admin has already set survive every load. Example: a barrettCost of "1200" is left
        /// alone, while a blank one becomes "900". All values are stored as text. OnSay later
        /// parses the price keys with Convert.ToInt32, so they must stay plain integers.
        /// </summary>
        void setup()
        {
            // The two switches default to "false". With disable_perks at "false", doConsole
            // reports perks as enabled.
            if (GetServerCFG("MW3SHOP", "disable_perks", "") == "")
            {
                SetServerCFG("MW3SHOP", "disable_perks", "false");
            }

            if (GetServerCFG("MW3SHOP", "disable_tk", "") == "")
            {
                SetServerCFG("MW3SHOP", "disable_tk", "false");
            }

            // Start of the weapon price defaults. Each key is read again by name in OnSay and
            // shown in brackets in the menus.
            if (GetServerCFG("MW3SHOP", "barrettCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "barrettCost", "900");
            }

            // Price of the allied !ammo purchase. The axis version uses ammo_zCost instead.
            if (GetServerCFG("MW3SHOP", "ammoCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "ammoCost", "100");
            }

            if (GetServerCFG("MW3SHOP", "scarCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "scarCost", "550");
            }

            if (GetServerCFG("MW3SHOP", "mk14Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "mk14Cost", "650");
            }

            if (GetServerCFG("MW3SHOP", "acrCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "acrCost", "650");
            }

            if (GetServerCFG("MW3SHOP", "fadCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "fadCost", "700");
            }

            if (GetServerCFG("MW3SHOP", "m16Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "m16Cost", "500");
            }

            if (GetServerCFG("MW3SHOP", "ak47Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "ak47Cost", "760");
            }

            if (GetServerCFG("MW3SHOP", "m4Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "m4Cost", "800");
            }

            if (GetServerCFG("MW3SHOP", "mg36Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "mg36Cost", "850");
            }

            if (GetServerCFG("MW3SHOP", "sa80Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "sa80Cost", "700");
            }

            // Same test-and-default pattern. The blank line inside the if statement does not
            // change its body.
            if (GetServerCFG("MW3SHOP", "cm901Cost", "") == "")

            {
                SetServerCFG("MW3SHOP", "cm901Cost", "650");
            }

            if (GetServerCFG("MW3SHOP", "g36Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "g36Cost", "700");
            }

            if (GetServerCFG("MW3SHOP", "rsassCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "rsassCost", "750");
            }

            // Launcher defaults are priced above most firearms. rpgCost and xm25Cost are sold as
            // !61 and !62.
            if (GetServerCFG("MW3SHOP", "rpgCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "rpgCost", "1010");
            }

            if (GetServerCFG("MW3SHOP", "xm25Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "xm25Cost", "910");
            }

            if (GetServerCFG("MW3SHOP", "spasCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "spasCost", "510");
            }

            if (GetServerCFG("MW3SHOP", "usasCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "usasCost", "550");
            }

            if (GetServerCFG("MW3SHOP", "aa12Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "aa12Cost", "650");
            }

            if (GetServerCFG("MW3SHOP", "strikerCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "strikerCost", "580");
            }

            if (GetServerCFG("MW3SHOP", "modelCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "modelCost", "700");
            }

            if (GetServerCFG("MW3SHOP", "as50Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "as50Cost", "850");
            }

            if (GetServerCFG("MW3SHOP", "l96a1Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "l96a1Cost", "950");
            }

            if (GetServerCFG("MW3SHOP", "msrCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "msrCost", "1100");
            }

            if (GetServerCFG("MW3SHOP", "dragCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "dragCost", "700");
            }

            if (GetServerCFG("MW3SHOP", "pechCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "pechCost", "900");
            }

            if (GetServerCFG("MW3SHOP", "mk46Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "mk46Cost", "850");
            }

            if (GetServerCFG("MW3SHOP", "m60Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "m60Cost", "990");
            }

            // Submachine gun defaults, sold as !11 to !16 and listed by the !1 menu.
            if (GetServerCFG("MW3SHOP", "ump45Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "ump45Cost", "300");
            }
            if (GetServerCFG("MW3SHOP", "pp90m1Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "pp90m1Cost", "450");
            }

            if (GetServerCFG("MW3SHOP", "p90Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "p90Cost", "500");
            }

            if (GetServerCFG("MW3SHOP", "m9Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "m9Cost", "400");
            }

            if (GetServerCFG("MW3SHOP", "mp7Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "mp7Cost", "650");
            }

            if (GetServerCFG("MW3SHOP", "mp5Cost", "") == "")
            {
                SetServerCFG("MW3SHOP", "mp5Cost", "500");
            }

            // Perk prices. The keys ending in _Z are the separate axis prices for the same perks,
            // and the axis branch of OnSay uses them.
            if (GetServerCFG("MW3SHOP", "Stalker_ZCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "Stalker_ZCost", "200");
            }

            if (GetServerCFG("MW3SHOP", "CB_ZCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "CB_ZCost", "250");
            }

            if (GetServerCFG("MW3SHOP", "StalkerCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "StalkerCost", "300");
            }

            if (GetServerCFG("MW3SHOP", "BACost", "") == "")
            {
                SetServerCFG("MW3SHOP", "BACost", "400");
            }

            if (GetServerCFG("MW3SHOP", "CBCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "CBCost", "500");
            }

            if (GetServerCFG("MW3SHOP", "BECost", "") == "")
            {
                SetServerCFG("MW3SHOP", "BECost", "300");
            }

            if (GetServerCFG("MW3SHOP", "ScavengerCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "ScavengerCost", "300");
            }

            if (GetServerCFG("MW3SHOP", "FRCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "FRCost", "500");
            }

            if (GetServerCFG("MW3SHOP", "FMCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "FMCost", "450");
            }

            // Price of the axis throwing knife, bought with !tk.
            if (GetServerCFG("MW3SHOP", "TKCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "TKCost", "1500");
            }

            // Price of the axis EMP grenade, bought with !emp. At 50 it is the cheapest default.
            if (GetServerCFG("MW3SHOP", "EmpGrenadeCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "EmpGrenadeCost", "50");
            }

            // Defaults to "false", so bought perks are kept across spawns unless an admin changes
            // it.
            if (GetServerCFG("MW3SHOP", "clear_perks_onspawn", "") == "")
            {
                SetServerCFG("MW3SHOP", "clear_perks_onspawn", "false");
            }

            if (GetServerCFG("MW3SHOP", "claymoreCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "claymoreCost", "420");
            }
            // Defaults for the special items in the !7 menu and the axis !shop menu, priced far
            // above ordinary weapons.
            if (GetServerCFG("MW3SHOP", "ak47aCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "ak47aCost", "10000");
            }
            if (GetServerCFG("MW3SHOP", "ammo_zCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "ammo_zCost", "5000");
            }
            if (GetServerCFG("MW3SHOP", "cxCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "cxCost", "3000");
            }
            if (GetServerCFG("MW3SHOP", "dCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "dCost", "5000");
            }
            if (GetServerCFG("MW3SHOP", "bronCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "bronCost", "4000");
            }
            if (GetServerCFG("MW3SHOP", "bron_zCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "bron_zCost", "5000");
            }
            // The highest default, 17500, bought with !59.
            if (GetServerCFG("MW3SHOP", "AC130_25mmCost", "") == "")
            {
                SetServerCFG("MW3SHOP", "AC130_25mmCost", "17500");
            }
        }

        /// <summary>
        /// Loads or creates the player's points through AddKey, before any other callback looks
        /// up the XUID.
        /// </summary>
        public override void OnPlayerConnect(ServerClient Client)
        {
            AddKey(Client.XUID);
        }

        /// <summary>
        /// Handles every chat message. It reads the sender's points, loads all prices, then tests
        /// Message against fixed command strings in order, and the first match handles it and
        /// returns ChatNone. Purchases happen only inside the team branches. An exception anywhere
        /// is caught and shown to the sender, and the method then returns 0, just as it does for a
        /// message that matches nothing.
        /// </summary>
        public override ChatType OnSay(string Message, ServerClient Client)
        {

            // Balance read once at the start of the call and shown by !mypoints. Purchase checks
            // read the dictionary again instead of using this copy.
            int clientP;


            string claymoreCost;
            string ak47aCost;
            string ammo_zCost;
            string cxCost;
            string dCost;
            string bronCost;
            string bron_zCost;
            string AC130_25mmCost;

            // All price strings are declared together so that every command branch can use them
            // after the single load block.
            string EmpGrenadeCost, TKCost, FMCost, FRCost, ScavengerCost, BECost, CBCost, BACost, StalkerCost, CB_ZCost, Stalker_ZCost, mp5Cost, mp7Cost, m9Cost, p90Cost, pp90m1Cost, ump45Cost, m60Cost, mk46Cost, pechCost, sa80Cost, mg36Cost, m4Cost, ak47Cost, m16Cost, fadCost, acrCost, mk14Cost, scarCost, g36Cost, cm901Cost, barrettCost, rsassCost, dragCost, msrCost, l96a1Cost, as50Cost, modelCost, strikerCost, aa12Cost, usasCost, spasCost, xm25Cost, rpgCost, ammoCost, zHPCost;
            try
            {
                // Runs first. If looking up the XUID throws, the catch skips every command, so the
                // sender gets only the error line for any of them.
                clientP = Points[Client.XUID];


                // Prices are read again on each message from the mw3shop section with "" as the
                // fallback. Each stays text until the branch that sells it converts it.
                EmpGrenadeCost = GetServerCFG("mw3shop", "EmpGrenadeCost", "");
                TKCost = GetServerCFG("mw3shop", "TKCost", "");
                FMCost = GetServerCFG("mw3shop", "FMCost", "");
                FRCost = GetServerCFG("mw3shop", "FRCost", "");
                ScavengerCost = GetServerCFG("mw3shop", "ScavengerCost", "");
                BECost = GetServerCFG("mw3shop", "BECost", "");
                CBCost = GetServerCFG("mw3shop", "CBCost", "");
                BACost = GetServerCFG("mw3shop", "BACost", "");
                StalkerCost = GetServerCFG("mw3shop", "StalkerCost", "");
                CB_ZCost = GetServerCFG("mw3shop", "CB_ZCost", "");
                Stalker_ZCost = GetServerCFG("mw3shop", "Stalker_ZCost", "");
                mp5Cost = GetServerCFG("mw3shop", "mp5Cost", "");
                mp7Cost = GetServerCFG("mw3shop", "mp7Cost", "");
                m9Cost = GetServerCFG("mw3shop", "m9Cost", "");
                p90Cost = GetServerCFG("mw3shop", "p90Cost", "");
                pp90m1Cost = GetServerCFG("mw3shop", "pp90m1Cost", "");
                ump45Cost = GetServerCFG("mw3shop", "ump45Cost", "");
                m60Cost = GetServerCFG("mw3shop", "m60Cost", "");
                mk46Cost = GetServerCFG("mw3shop", "mk46Cost", "");
                pechCost = GetServerCFG("mw3shop", "pechCost", "");
                sa80Cost = GetServerCFG("mw3shop", "sa80Cost", "");
                mg36Cost = GetServerCFG("mw3shop", "mg36Cost", "");
                m4Cost = GetServerCFG("mw3shop", "m4Cost", "");
                ak47Cost = GetServerCFG("mw3shop", "ak47Cost", "");
                m16Cost = GetServerCFG("mw3shop", "m16Cost", "");
                fadCost = GetServerCFG("mw3shop", "fadCost", "");
                acrCost = GetServerCFG("mw3shop", "acrCost", "");
                mk14Cost = GetServerCFG("mw3shop", "mk14Cost", "");
                scarCost = GetServerCFG("mw3shop", "scarCost", "");
                g36Cost = GetServerCFG("mw3shop", "g36Cost", "");
                cm901Cost = GetServerCFG("mw3shop", "cm901Cost", "");
                barrettCost = GetServerCFG("mw3shop", "barrettCost", "");
                rsassCost = GetServerCFG("mw3shop", "rsassCost", "");
                dragCost = GetServerCFG("mw3shop", "dragCost", "");
                msrCost = GetServerCFG("mw3shop", "msrCost", "");
                l96a1Cost = GetServerCFG("mw3shop", "l96a1Cost", "");
                as50Cost = GetServerCFG("mw3shop", "as50Cost", "");
                modelCost = GetServerCFG("mw3shop", "modelCost", "");
                strikerCost = GetServerCFG("mw3shop", "strikerCost", "");
                aa12Cost = GetServerCFG("mw3shop", "aa12Cost", "");
                usasCost = GetServerCFG("mw3shop", "usasCost", "");
                spasCost = GetServerCFG("mw3shop", "spasCost", "");
                xm25Cost = GetServerCFG("mw3shop", "xm25Cost", "");
                rpgCost = GetServerCFG("mw3shop", "rpgCost", "");
                ammoCost = GetServerCFG("mw3shop", "ammoCost", "");
                zHPCost = GetServerCFG("mw3shop", "zHPCost", "");
                claymoreCost = GetServerCFG("mw3shop", "claymoreCost", "");
                ak47aCost = GetServerCFG("mw3shop", "ak47aCost", "");
                ammo_zCost = GetServerCFG("mw3shop", "ammo_zCost", "");
                cxCost = GetServerCFG("mw3shop", "cxCost", "");
                dCost = GetServerCFG("mw3shop", "dCost", "");
                bronCost = GetServerCFG("mw3shop", "bronCost", "");
                bron_zCost = GetServerCFG("mw3shop", "bron_zCost", "");
                AC130_25mmCost = GetServerCFG("mw3shop", "AC130_25mmCost", "");


                string disable_perks = GetServerCFG("mw3shop", "disable_perks", "");
                {/**Дальше идёт магазин на сервер**/ }
                {/**Тут просто написана команда, которая показывает как работает карта**/ }
                // Info commands work for any team and come before the team tests. Matching is
                // exact and case-sensitive, so "!Shop" or a message with extra spaces matches
                // nothing.
                if (Message == "!z_info")
                {
                    iPrintLnBold("^2This is zombie survival. Collect points to upgrade yourself!", Client);
                    // Every handled command, including the info ones, returns ChatNone. Unmatched
                    // messages fall through to the final return of 0.
                    return ChatType.ChatNone;
                }
                    {/**Тут просто написана команда, которая показывает основные команды**/}
                    if (Message == "!tut")
                    {
                        iPrintLnBold("^2Что-бы открыть магазин введите !shop.", Client);
                        return ChatType.ChatNone;
                    }

                    {/**Это команда, что-бы ты мог узнать сколько у тебе очков**/}
                    if (Message == "!mypoints")
                    {
                        // Shows the balance read at the start of this call.
                        iPrintLnBold("^2Твои очки: " + clientP, Client);
                        return ChatType.ChatNone;
                    }

                    {/**Кредитсы**/}
                    if (Message == "!credits")
                    {
                        iPrintLnBold("^2Создатель TelvoVan. Перевод talvano", Client);
                        return ChatType.ChatNone;
                    }

                    {/**Тут человек может посмотреть команды горда**/}
                    // Shows a different menu per team. A player on neither team gets no text, but
                    // the command still counts as handled.
                    if (Message == "!shop")
                    {
                        if (Client.Team == Teams.ALLIES)
                        {
                            // The allied menu only points to the !weapons and !perks sub-menus and
                            // shows no prices itself.
                            TellClient(Client.ClientNum, "^1Ведите !weapons чтобы посмотреть список оружия на покупку | Ведите !perks чтобы посмотреть какие перки можно купить", true);
                            return ChatType.ChatNone;
                        }

                        if (Client.Team == Teams.AXIS)
                        {
                            // The axis menu shows its prices inline, from EmpGrenadeCost, TKCost,
                            // ammo_zCost, cxCost and bron_zCost. With the defaults it shows
                            // "[5000]" next to !ammo.
                            TellClient(Client.ClientNum, "^3!emp ^2[" + EmpGrenadeCost + "]^1Эми граната" + "^7|" + "^3!tk ^2[" + TKCost + "]^1-Металка" + "^7|" + "^3!ammo ^2[" + ammo_zCost + "]^1-2 обоймы" + "^7|" + "^3!9 ^2[" + cxCost + "]^1-Cемтекс" + "^7|" + "^3!60" + "^7[" + bron_zCost + "]-^2Джагернаут!", true);
                            return ChatType.ChatNone;
                        }
                        return ChatType.ChatNone;
                    }

                    {/**Тут увидеть можно какое оружие горда купить**/}
                    // Lists the six allied weapon categories, !1 to !6. Axis players get a refusal
                    // line and nothing else.
                    if (Message == "!weapons")
                    {
                        if (Client.Team == Teams.ALLIES)
                        {
                            TellClient(Client.ClientNum, "!1^7-^2ПП" + "^7|" + "^3!2^7-^2Ручники" + "^7|" + "^3!3^7-^2Автоматы" + "^7|" + "^3!4^7-^2Снайпы" + "^7|" + "^3!5^7-^2Дробовики" + "^7|" + "^3!6^7-^2Взрывчатка", true);
                            return ChatType.ChatNone;
                        }

                        if (Client.Team == Teams.AXIS)
                        {
                            TellClient(Client.ClientNum, "^1Зомби не могут использовать эту команду", true);
                            return ChatType.ChatNone;
                        }
                        return ChatType.ChatNone;
                    }


                    // Allies see six perks with their prices. Axis players see only two, priced
                    // from the _Z keys.
                    if (Message == "!perks")
                    {
                        if (Client.Team == Teams.ALLIES)
                        {

                            TellClient(Client.ClientNum, "^3!fm^2[" + FMCost + "]^1-ускорение рукапашки" + "^7|" + "^3!fl^2[" + FRCost + "]^1-Ловкость рук" + "^7|" + "^3!be^2[" + BECost + "]" + "^1-Неведимка" + "^7|" + "^3!cb^2[" + CBCost + "]" + "^1-Убийца" + "^7|" + "^3!ba^2[" + BACost + "]^1-Твёрдая рука" + "^7|" + "^3!s^2[" + StalkerCost + "]^1-Сталкер", true);
                            return ChatType.ChatNone;
                        }

                        if (Client.Team == Teams.AXIS)
                        {
                            TellClient(Client.ClientNum, "^3!cb^2[" + CB_ZCost + "]^1-Убийца" + "^7|" + "^3!s ^2[" + Stalker_ZCost + "]^1-Сталкер"+"^3", true);
                            return ChatType.ChatNone;
                        }
                        return ChatType.ChatNone;
                    }

                    // The !1 to !7 sub-menus have no team test, so either team can read them, even
                    // though the items they list are sold only in the allied branch below.
                    if (Message == "!1")
                    {
                        TellClient(Client.ClientNum, "^3!11" + "^2[" + mp5Cost + "]^1-MP5" + "^7|" + "^3!12" + "^2[" + mp7Cost + "]^1-MP7" + "^7|" + "^3!13" + "^2[" + m9Cost + "]^1-M9" + "^7|" + "^3!14" + "^2[" + p90Cost + "]^1-P90" + "^7|" + "^3!15" + "^2[" + pp90m1Cost + "]^1-PP90M1" + "^7|" + "^3!16" + "^2[" + ump45Cost + "]^1-UMP45", true);
                        return ChatType.ChatNone;
                    }

                    if (Message == "!2")
                    {
                        TellClient(Client.ClientNum, "^3!21" + "^2[" + m60Cost + "]^1-M60" + "^7|" + "^3!22" + "^2[" + mk46Cost + "]^1-MK46" + "^7|" + "^3!23" + "^2[" + pechCost + "]^1-Печенег" + "^7|" + "^3!24" + "^2[" + sa80Cost + "]^1-SA80" + "^7|" + "^3!25" + "^2[" + mg36Cost + "]^1-MG36", true);
                        return ChatType.ChatNone;
                    }

                    if (Message == "!3")
                    {
                        TellClient(Client.ClientNum, "^3!31" + "^2[" + m4Cost + "]^1-M4A1" + "^7|" + "^3!32" + "^2[" + ak47Cost + "]^1-AK-47" + "^7|" + "^3!33" + "^2[" + m16Cost + "]^1-M16" + "^7|" + "^3!34" + "^2[" + fadCost + "]^1-FAD" + "^7|" + "^3!35" + "^2[" + acrCost + "]^1-ACR 6.8" + "^7|" + "^3!36" + "^2[" + mk14Cost + "]^1-MK14" + "^7|" + "^3!37" + "^2[" + scarCost + "]^1-SCAR" + "^7|" + "^3!38" + "^2[" + g36Cost + "]^1-G36" + "^7|" + "^3!39" + "^2[" + cm901Cost + "]^1-CM901", true);
                        return ChatType.ChatNone;
                    }

                    if (Message == "!4")
                    {
                        TellClient(Client.ClientNum, "^3!41" + "^2[" + barrettCost + "]^1-BARRET" + "^7|" + "^3!42" + "^2[" + rsassCost + "]^1-RSSAS" + "^7|" + "^3!43" + "^2[" + dragCost + "]^1-DRAGYNOV" + "^7|" + "^3!44" + "^2[" + msrCost + "]^1-MSR" + "^7|" + "^3!45" + "^2[" + l96a1Cost + "]^1-L96A1" + "^7|" + "^3!46" + "^2[" + as50Cost + "]^1-AS50", true);
                        return ChatType.ChatNone;
                    }

                    if (Message == "!5")
                    {
                        TellClient(Client.ClientNum, "^3!51" + "^2[" + modelCost + "]^1-MODEL 1887" + "^7|" + "^3!52" + "^2[" + strikerCost + "]^1-SRIKER" + "^7|" + "^3!53" + "^2[" + aa12Cost + "]^1-AA12" + "^7|" + "^3!54" + "^2[" + usasCost + "]^1-USAS" + "^7|" + "^3!55" + "^2[" + spasCost + "]^1-SPAS", true);
                        return ChatType.ChatNone;
                    }

                    if (Message == "!6")
                    {
                        // Lists !61, !62 and !65. The claymore is sold through !65 even though its
                        // handler sits apart from the explosives.
                        TellClient(Client.ClientNum, "^3!61" + "^2[" + rpgCost + "]^1-RPG" + "^7|" + "^3!62" + "^2[" + xm25Cost + "]^1-XM25" + "^7|" + "^3!65" + "^2[" + claymoreCost + "]^1-Клеймор", true);
                        return ChatType.ChatNone;
                    }

                    if (Message == "!7")
                    {
                        // Lists the special items !ak47a, !8, !10 and !59 with their prices.
                        TellClient(Client.ClientNum, "^3!ak47a^7[" + ak47aCost + "]-^2АК47 АКИМБО!^7|^3!8^7[" + dCost + "]-^2Усиленный дигл!^7|^3!10^7[" + bronCost + "]-^2Броня!^7|^3!59^7[" + AC130_25mmCost + "]-^2Пушка 25mm от AC130!", true);
                        return ChatType.ChatNone;
                    }
                    {/**Горд пушки**/}

                    // Allied purchases all follow one pattern: convert the price, refuse if the
                    // balance is below it, otherwise equip and subtract. A balance equal to the
                    // price is enough; 500 points buys a 500 item and leaves 0. Convert.ToInt32 on
                    // empty text throws, and the catch shows the error to the player.
                    if (Client.Team == Teams.ALLIES)
                    {
                        if (Message == "!59")
                        {
                            // Fails with a format error if AC130_25mmCost is blank or not a
                            // number, and the catch shows the error instead of a purchase.
                            int AC130_25mmCostI = Convert.ToInt32(AC130_25mmCost);

                            if (Points[Client.XUID] < AC130_25mmCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                // Unlike most weapon purchases, this one sets the reserve
                                // PrimaryAmmo rather than the clip and does not change
                                // CurrentWeapon.
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = GetWeapon("ac130_25mm_mp");
                                Client.Ammo.PrimaryAmmo = 9999;
                                // Points are subtracted after the player is equipped. The
                                // assignment is the change that reaches the table.
                                Points[Client.XUID] = Points[Client.XUID] - AC130_25mmCostI;
                            }
                            return ChatType.ChatNone;
                        }

                        // Adds 150 to current health rather than setting a value, so repeat
                        // purchases stack: 100 becomes 250, then 400.
                        if (Message == "!10")
                        {
                            int bronCostI = Convert.ToInt32(bronCost);

                            if (Points[Client.XUID] < bronCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                iPrintLnBold("^2Куплена броня!", Client);
                                Client.Other.Health += 150;
                                Points[Client.XUID] = Points[Client.XUID] - bronCostI;

                            }
                            return ChatType.ChatNone;
                        }

                        /**Обоймы**/
                        if (Message == "!ammo")
                        {
                            // The allied !ammo uses ammoCost, 100 by default, and sets a 200-round
                            // clip on whatever primary weapon is held. The axis !ammo further down
                            // is a separate command with its own price.
                            int ammoCostI = Convert.ToInt32(ammoCost);

                            if (Points[Client.XUID] < ammoCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                iPrintLnBold("^2Куплено 200 потронов!", Client);
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - ammoCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!ak47a")
                        {

                            // Costs 10000 by default, the allied item priced highest after !59.
                            int ak47aCostI = Convert.ToInt32(ak47aCost);

                            if (Points[Client.XUID] < ak47aCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                // Sets the akimbo flag before the weapon is assigned. The
                                // secondary akimbo flag and CurrentWeapon are left as they were.
                                Client.Other.PrimaryWeaponAkimbo = true;

                                Client.Other.PrimaryWeapon = GetWeapon("iw5_ak47_mp");
                                // Gives a clip of 1034, the largest clip set anywhere in the shop.
                                Client.Ammo.PrimaryAmmoClip = 1034;


                                Points[Client.XUID] = Points[Client.XUID] - ak47aCostI;
                            }








                            return ChatType.ChatNone;
                        }

                        if (Message == "!8")
                        {

                            // Sold through !8, which the !7 menu lists.
                            int dCostI = Convert.ToInt32(dCost);

                            if (Points[Client.XUID] < dCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_deserteagle_mpi = GetWeapon("iw5_deserteagle_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_deserteagle_mpi;
                                Client.Other.CurrentWeapon = iw5_deserteagle_mpi;
                                // The only purchase that sets both the clip, to 50, and the
                                // reserve PrimaryAmmo, to 8.
                                Client.Ammo.PrimaryAmmoClip = 50;
                                Client.Ammo.PrimaryAmmo = 8;

                                Points[Client.XUID] = Points[Client.XUID] - dCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        /**Пп**/
                        if (Message == "!11")
                        {
                            // Submachine guns, !11 to !16: both akimbo flags are cleared, primary
                            // and current weapon are set to the same id so the player switches to
                            // it, and the clip becomes 200. Example: 1000 points buying !11 at the
                            // default 500 leaves 500.
                            int mp5CostI = Convert.ToInt32(mp5Cost);

                            if (Points[Client.XUID] < mp5CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_mp5_mpi = GetWeapon("iw5_mp5_mp");
                                // Clearing both akimbo flags first stops an earlier !ak47a
                                // purchase from carrying its akimbo setting over to the new
                                // weapon.
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_mp5_mpi;
                                Client.Other.CurrentWeapon = iw5_mp5_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - mp5CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!12")
                        {
                            int mp7CostI = Convert.ToInt32(mp7Cost);

                            if (Points[Client.XUID] < mp7CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_mp7_mpi = GetWeapon("iw5_mp7_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_mp7_mpi;
                                Client.Other.CurrentWeapon = iw5_mp7_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - mp7CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!13")
                        {
                            int m9CostI = Convert.ToInt32(m9Cost);

                            if (Points[Client.XUID] < m9CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_m9_mpi = GetWeapon("iw5_m9_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_m9_mpi;
                                Client.Other.CurrentWeapon = iw5_m9_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - m9CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!14")
                        {
                            int p90CostI = Convert.ToInt32(p90Cost);

                            if (Points[Client.XUID] < p90CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_p90_mpi = GetWeapon("iw5_p90_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_p90_mpi;
                                Client.Other.CurrentWeapon = iw5_p90_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - p90CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!15")
                        {
                            int pp90m1CostI = Convert.ToInt32(pp90m1Cost);

                            if (Points[Client.XUID] < pp90m1CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_pp90m1_mpi = GetWeapon("iw5_pp90m1_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_pp90m1_mpi;
                                Client.Other.CurrentWeapon = iw5_pp90m1_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - pp90m1CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!16")
                        {
                            int ump45CostI = Convert.ToInt32(ump45Cost);

                            if (Points[Client.XUID] < ump45CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_ump45_mpi = GetWeapon("iw5_ump45_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_ump45_mpi;
                                Client.Other.CurrentWeapon = iw5_ump45_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - ump45CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        {/**Ручники**/ }
                        // Light machine guns, !21 to !25, use the same steps as the submachine
                        // guns but with a 300-round clip.
                        if (Message == "!21")
                        {
                            int m60CostI = Convert.ToInt32(m60Cost);

                            if (Points[Client.XUID] < m60CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_m60_mpi = GetWeapon("iw5_m60_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_m60_mpi;
                                Client.Other.CurrentWeapon = iw5_m60_mpi;
                                Client.Ammo.PrimaryAmmoClip = 300;

                                Points[Client.XUID] = Points[Client.XUID] - m60CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!22")
                        {
                            int mk46CostI = Convert.ToInt32(mk46Cost);

                            if (Points[Client.XUID] < mk46CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_mk46_mpi = GetWeapon("iw5_mk46_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_mk46_mpi;
                                Client.Other.CurrentWeapon = iw5_mk46_mpi;
                                Client.Ammo.PrimaryAmmoClip = 300;

                                Points[Client.XUID] = Points[Client.XUID] - mk46CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!23")
                        {
                            int pechCostI = Convert.ToInt32(pechCost);

                            if (Points[Client.XUID] < pechCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                // Asks for the weapon id by its internal name, which differs from
                                // the command and price key names (pechCost).
                                int iw5_pecheneg_mpi = GetWeapon("iw5_pecheneg_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_pecheneg_mpi;
                                Client.Other.CurrentWeapon = iw5_pecheneg_mpi;
                                Client.Ammo.PrimaryAmmoClip = 300;

                                Points[Client.XUID] = Points[Client.XUID] - pechCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!24")
                        {
                            // The !24 purchase follows the machine-gun pattern with a 300-round
                            // clip.
                            int sa80CostI = Convert.ToInt32(sa80Cost);

                            if (Points[Client.XUID] < sa80CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_sa80_mpi = GetWeapon("iw5_sa80_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_sa80_mpi;
                                Client.Other.CurrentWeapon = iw5_sa80_mpi;
                                Client.Ammo.PrimaryAmmoClip = 300;

                                Points[Client.XUID] = Points[Client.XUID] - sa80CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!25")
                        {
                            int mg36CostI = Convert.ToInt32(mg36Cost);

                            if (Points[Client.XUID] < mg36CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_mg36_mpi = GetWeapon("iw5_mg36_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_mg36_mpi;
                                Client.Other.CurrentWeapon = iw5_mg36_mpi;
                                Client.Ammo.PrimaryAmmoClip = 300;

                                Points[Client.XUID] = Points[Client.XUID] - mg36CostI;
                            }




                            return ChatType.ChatNone;
                        }



                        /**Атомат**/
                        if (Message == "!31")
                        {
                            // Assault rifles, !31 to !39, use the same steps with a 200-round
                            // clip.
                            int m4CostI = Convert.ToInt32(m4Cost);

                            if (Points[Client.XUID] < m4CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_m4_mpi = GetWeapon("iw5_m4_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_m4_mpi;
                                Client.Other.CurrentWeapon = iw5_m4_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - m4CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!32")
                        {
                            int ak47CostI = Convert.ToInt32(ak47Cost);

                            if (Points[Client.XUID] < ak47CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                // Uses the same weapon name as !ak47a but keeps both akimbo flags
                                // off, at a much lower default price.
                                int iw5_ak47_mpi = GetWeapon("iw5_ak47_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_ak47_mpi;
                                Client.Other.CurrentWeapon = iw5_ak47_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - ak47CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!33")
                        {
                            int m16CostI = Convert.ToInt32(m16Cost);

                            if (Points[Client.XUID] < m16CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_m16_mpi = GetWeapon("iw5_m16_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_m16_mpi;
                                Client.Other.CurrentWeapon = iw5_m16_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - m16CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!34")
                        {
                            int fadCostI = Convert.ToInt32(fadCost);

                            if (Points[Client.XUID] < fadCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_fad_mpi = GetWeapon("iw5_fad_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_fad_mpi;
                                Client.Other.CurrentWeapon = iw5_fad_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - fadCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!35")
                        {
                            int acrCostI = Convert.ToInt32(acrCost);

                            if (Points[Client.XUID] < acrCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_acr_mpi = GetWeapon("iw5_acr_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_acr_mpi;
                                Client.Other.CurrentWeapon = iw5_acr_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - acrCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!36")
                        {
                            int mk14CostI = Convert.ToInt32(mk14Cost);

                            if (Points[Client.XUID] < mk14CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_mk14_mpi = GetWeapon("iw5_mk14_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_mk14_mpi;
                                Client.Other.CurrentWeapon = iw5_mk14_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - mk14CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!37")
                        {
                            int scarCostI = Convert.ToInt32(scarCost);

                            if (Points[Client.XUID] < scarCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_scar_mpi = GetWeapon("iw5_scar_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_scar_mpi;
                                Client.Other.CurrentWeapon = iw5_scar_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - scarCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!38")
                        {
                            int g36CostI = Convert.ToInt32(g36Cost);

                            if (Points[Client.XUID] < g36CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                // The weapon name carries a "c" that the command and the g36Cost
                                // key do not, so renaming one does not rename the other.
                                int iw5_g36c_mpi = GetWeapon("iw5_g36c_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_g36c_mpi;
                                Client.Other.CurrentWeapon = iw5_g36c_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - g36CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!39")
                        {
                            int cm901CostI = Convert.ToInt32(cm901Cost);

                            if (Points[Client.XUID] < cm901CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_cm901_mpi = GetWeapon("iw5_cm901_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_cm901_mpi;
                                Client.Other.CurrentWeapon = iw5_cm901_mpi;
                                Client.Ammo.PrimaryAmmoClip = 200;

                                Points[Client.XUID] = Points[Client.XUID] - cm901CostI;
                            }




                            return ChatType.ChatNone;
                        }



                        {/**Клеймор**/}
                        // The claymore goes into the equipment slot with 2 uses and leaves the
                        // primary weapon as it is, although the akimbo flags are still reset.
                        if (Message == "!65")
                        {
                            int claymoreCostI = Convert.ToInt32(claymoreCost);

                            if (Points[Client.XUID] < claymoreCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {

                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.Equipment = GetWeapon("claymore_mp");
                                Client.Ammo.EquipmentAmmo = 2;

                                Points[Client.XUID] = Points[Client.XUID] - claymoreCostI;
                            }




                            return ChatType.ChatNone;
                        }




                        {/**Снайпы**/}
                        // Sniper rifles, !41 to !46, use scope-suffixed weapon names and an
                        // 80-round clip. Their handlers are not in command order (!44 comes before
                        // !43), which does not matter because matching is by exact text.
                        if (Message == "!41")
                        {
                            int barrettCostI = Convert.ToInt32(barrettCost);

                            if (Points[Client.XUID] < barrettCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_barrett_mp_barrettscopei = GetWeapon("iw5_barrett_mp_barrettscope");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_barrett_mp_barrettscopei;
                                Client.Other.CurrentWeapon = iw5_barrett_mp_barrettscopei;
                                Client.Ammo.PrimaryAmmoClip = 80;

                                Points[Client.XUID] = Points[Client.XUID] - barrettCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!42")
                        {
                            int rsassCostI = Convert.ToInt32(rsassCost);

                            if (Points[Client.XUID] < rsassCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_rsass_mp_rsassscopei = GetWeapon("iw5_rsass_mp_rsassscope");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_rsass_mp_rsassscopei;
                                Client.Other.CurrentWeapon = iw5_rsass_mp_rsassscopei;
                                Client.Ammo.PrimaryAmmoClip = 80;

                                Points[Client.XUID] = Points[Client.XUID] - rsassCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!44")
                        {
                            int msrCostI = Convert.ToInt32(msrCost);

                            if (Points[Client.XUID] < msrCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_msr_mp_msr_scopei = GetWeapon("iw5_msr_mp_msr_scope");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_msr_mp_msr_scopei;
                                Client.Other.CurrentWeapon = iw5_msr_mp_msr_scopei;
                                Client.Ammo.PrimaryAmmoClip = 80;

                                Points[Client.XUID] = Points[Client.XUID] - msrCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!43")
                        {
                            int dragCostI = Convert.ToInt32(dragCost);

                            if (Points[Client.XUID] < dragCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_dragunov_mp_dragunovscopei = GetWeapon("iw5_dragunov_mp_dragunovscope");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_dragunov_mp_dragunovscopei;
                                Client.Other.CurrentWeapon = iw5_dragunov_mp_dragunovscopei;
                                Client.Ammo.PrimaryAmmoClip = 80;

                                Points[Client.XUID] = Points[Client.XUID] - dragCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!45")
                        {
                            int l96a1CostI = Convert.ToInt32(l96a1Cost);

                            if (Points[Client.XUID] < l96a1CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_l96a1_mp_l96a1scopei = GetWeapon("iw5_l96a1_mp_l96a1scope");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_l96a1_mp_l96a1scopei;
                                Client.Other.CurrentWeapon = iw5_l96a1_mp_l96a1scopei;
                                Client.Ammo.PrimaryAmmoClip = 80;

                                Points[Client.XUID] = Points[Client.XUID] - l96a1CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!46")
                        {
                            int as50CostI = Convert.ToInt32(as50Cost);

                            if (Points[Client.XUID] < as50CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_as50_mp_as50scopei = GetWeapon("iw5_as50_mp_as50scope");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_as50_mp_as50scopei;
                                Client.Other.CurrentWeapon = iw5_as50_mp_as50scopei;
                                Client.Ammo.PrimaryAmmoClip = 80;

                                Points[Client.XUID] = Points[Client.XUID] - as50CostI;
                            }




                            return ChatType.ChatNone;
                        }




                        {/**Дробовики**/}
                        // Shotguns, !51 to !55, use the same steps with a 100-round clip.
                        if (Message == "!51")
                        {
                            int modelCostI = Convert.ToInt32(modelCost);

                            if (Points[Client.XUID] < modelCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                // The !51 shotgun's weapon name starts with a number, unlike
                                // modelCost, its price key.
                                int iw5_1887_mpi = GetWeapon("iw5_1887_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_1887_mpi;
                                Client.Other.CurrentWeapon = iw5_1887_mpi;
                                Client.Ammo.PrimaryAmmoClip = 100;

                                Points[Client.XUID] = Points[Client.XUID] - modelCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!52")
                        {
                            int strikerCostI = Convert.ToInt32(strikerCost);

                            if (Points[Client.XUID] < strikerCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_striker_mpi = GetWeapon("iw5_striker_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_striker_mpi;
                                Client.Other.CurrentWeapon = iw5_striker_mpi;
                                Client.Ammo.PrimaryAmmoClip = 100;

                                Points[Client.XUID] = Points[Client.XUID] - strikerCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!53")
                        {
                            int aa12CostI = Convert.ToInt32(aa12Cost);

                            if (Points[Client.XUID] < aa12CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_aa12_mpi = GetWeapon("iw5_aa12_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_aa12_mpi;
                                Client.Other.CurrentWeapon = iw5_aa12_mpi;
                                Client.Ammo.PrimaryAmmoClip = 100;

                                Points[Client.XUID] = Points[Client.XUID] - aa12CostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!54")
                        {
                            int usasCostI = Convert.ToInt32(usasCost);

                            if (Points[Client.XUID] < usasCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                // The weapon name for !54 ends in 12, while its price key is
                                // usasCost.
                                int iw5_usas12_mpi = GetWeapon("iw5_usas12_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_usas12_mpi;
                                Client.Other.CurrentWeapon = iw5_usas12_mpi;
                                Client.Ammo.PrimaryAmmoClip = 100;

                                Points[Client.XUID] = Points[Client.XUID] - usasCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        if (Message == "!55")
                        {
                            int spasCostI = Convert.ToInt32(spasCost);

                            if (Points[Client.XUID] < spasCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int iw5_spas12_mpi = GetWeapon("iw5_spas12_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = iw5_spas12_mpi;
                                Client.Other.CurrentWeapon = iw5_spas12_mpi;
                                Client.Ammo.PrimaryAmmoClip = 100;

                                Points[Client.XUID] = Points[Client.XUID] - spasCostI;
                            }




                            return ChatType.ChatNone;
                        }



                        {/**Взрывчатка**/}
                        // Launchers: the RPG gets a 10-round clip, the smallest among the
                        // launchers.
                        if (Message == "!61")
                        {
                            int rpgCostI = Convert.ToInt32(rpgCost);

                            if (Points[Client.XUID] < rpgCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int rpg_mpi = GetWeapon("rpg_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = rpg_mpi;
                                Client.Other.CurrentWeapon = rpg_mpi;
                                Client.Ammo.PrimaryAmmoClip = 10;

                                Points[Client.XUID] = Points[Client.XUID] - rpgCostI;
                            }




                            return ChatType.ChatNone;
                        }

                        // The XM25 gets a 50-round clip.
                        if (Message == "!62")
                        {
                            int xm25CostI = Convert.ToInt32(xm25Cost);

                            if (Points[Client.XUID] < xm25CostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                int xm25_mpi = GetWeapon("xm25_mp");
                                Client.Other.PrimaryWeaponAkimbo = false;
                                Client.Other.SecondaryWeaponAkimbo = false;
                                Client.Other.PrimaryWeapon = xm25_mpi;
                                Client.Other.CurrentWeapon = xm25_mpi;
                                Client.Ammo.PrimaryAmmoClip = 50;

                                Points[Client.XUID] = Points[Client.XUID] - xm25CostI;
                            }




                            return ChatType.ChatNone;
                        }




                        {/**Перки**/ }

                        // Each perk purchase adds the named perk through SetPerk and charges the
                        // price. There is no check for a perk the player already has, so buying it
                        // again charges again.
                        if (Message == "!fm")
                        {
                            int FMCostI = Convert.ToInt32(FMCost);

                            if (Points[Client.XUID] < FMCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                            else
                            {
                                // With clear_perks_onspawn set to "true", this perk lasts only
                                // until the player's next spawn.
                                Client.Other.SetPerk(GetPerk("specialty_fastermelee"));
                                Points[Client.XUID] = Points[Client.XUID] - FMCostI;
                            }
                            return ChatType.ChatNone;
                        }

                        if (Message == "!fl")
                        {
                            int FRCostI = Convert.ToInt32(FRCost);

                            if (Points[Client.XUID] < FRCostI) { iPrintLnBold("^1Не хватает очков!", Client); }
                            else
                            {
                                // Sold as !fl, but priced from FRCost, and the menu lists it under
                                // !fl.
                                Client.Other.SetPerk(GetPerk("specialty_fastreload"));
                                Points[Client.XUID] = Points[Client.XUID] - FRCostI;
                            }

                            return ChatType.ChatNone;
                        }

                        if (Message == "!be")
                        {
                            int BECostI = Convert.ToInt32(BECost);

                            if (Points[Client.XUID] < BECostI) { iPrintLnBold("^1Не хватает очков!", Client); }
                            else
                            {
                                Client.Other.SetPerk(GetPerk("specialty_blindeye"));
                                Points[Client.XUID] = Points[Client.XUID] - BECostI;
                            }

                            return ChatType.ChatNone;
                        }

                        if (Message == "!cb")
                        {
                            int CBCostI = Convert.ToInt32(CBCost);

                            if (Points[Client.XUID] < CBCostI) { iPrintLnBold("^1Не хватает очков!", Client); }
                            else
                            {
                                // The same perk as the axis !cb below, priced from CBCost rather
                                // than CB_ZCost.
                                Client.Other.SetPerk(GetPerk("specialty_coldblooded"));
                                Points[Client.XUID] = Points[Client.XUID] - CBCostI;
                            }

                            return ChatType.ChatNone;
                        }

                        if (Message == "!ba")
                        {
                            int BACostI = Convert.ToInt32(BACost);

                            if (Points[Client.XUID] < BACostI) { iPrintLnBold("^1Не хватает очков!", Client); }
                            else
                            {
                                Client.Other.SetPerk(GetPerk("specialty_bulletaccuracy"));
                                Points[Client.XUID] = Points[Client.XUID] - BACostI;
                            }

                            return ChatType.ChatNone;
                        }

                        if (Message == "!s")
                        {
                            int StalkerCostI = Convert.ToInt32(StalkerCost);

                            if (Points[Client.XUID] < StalkerCostI) { iPrintLnBold("^1Не хватает очков!", Client); }
                            else
                            {
                                Client.Other.SetPerk(GetPerk("specialty_stalker"));
                                Points[Client.XUID] = Points[Client.XUID] - StalkerCostI;
                            }

                            return ChatType.ChatNone;
                        }



                    }


                // Reached only when the allied branch did not return, which happens for any axis
                // player. The commands !ammo, !cb and !s exist in both branches, and the team
                // decides which price and effect apply.
                if (Client.Team == Teams.AXIS)
                {



                    /**Цена брони**/
                    {/**Бронь**/ }
                    // Sets max health and current health to a fixed 2500, so unlike the allied
                    // !10, buying it again does not stack.
                    if (Message == "!60")
                    {
                        int bron_zCostI = Convert.ToInt32(bron_zCost);

                        if (Points[Client.XUID] < bron_zCostI) { iPrintLnBold("^1Не хватает очков!", Client); }
                        else
                        {
                            iPrintLnBold("^2Куплена броня!", Client);
                            Client.Other.MaxHealth = 2500;
                            Client.Other.Health = 2500;
                            Points[Client.XUID] = Points[Client.XUID] - bron_zCostI;

                        }
                        return ChatType.ChatNone;
                    }


                    /**Обоймы**/
                    if (Message == "!ammo")
                    {
                        // The axis !ammo replaces the primary weapon with a p99, switches to it,
                        // and fills both the primary and secondary clips with 12.
                        int ammo_zCostI = Convert.ToInt32(ammo_zCost);

                        if (Points[Client.XUID] < ammo_zCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                        else
                        {
                            int iw5_p99_mpI = GetWeapon("iw5_p99_mp");
                            Client.Other.PrimaryWeapon = iw5_p99_mpI;
                            Client.Other.CurrentWeapon = iw5_p99_mpI;
                            Client.Ammo.PrimaryAmmoClip = 12;
                            Client.Ammo.SecondaryAmmoClip = 12;

                            Points[Client.XUID] = Points[Client.XUID] - ammo_zCostI;
                        }

                        return ChatType.ChatNone;
                    }



                    /**Гранаты**/
                    {/**Эми**/ }
                    // The EMP grenade goes into the offhand slot with 2 uses.
                    if (Message == "!emp")
                    {
                        int empI = Convert.ToInt32(EmpGrenadeCost);

                        if (Points[Client.XUID] < empI) { iPrintLnBold("^1Не хватает очков!", Client); }
                        else
                        {
                            Client.Other.OffhandWeapon = GetWeapon("emp_grenade_mp");
                            Client.Ammo.OffhandAmmo = 2;

                            Points[Client.XUID] = Points[Client.XUID] - empI;
                        }

                        return ChatType.ChatNone;
                    }

                    {/**Семтекс**/}
                    // The semtex goes into the equipment slot with a single use.
                    if (Message == "!9")
                    {
                        int cxCostI = Convert.ToInt32(cxCost);

                        if (Points[Client.XUID] < cxCostI) { iPrintLnBold("^1Не хватает очков!", Client); }
                        else
                        {
                            Client.Other.Equipment = GetWeapon("semtex_mp");
                            Client.Ammo.EquipmentAmmo = 1;

                            Points[Client.XUID] = Points[Client.XUID] - cxCostI;
                        }

                        return ChatType.ChatNone;
                    }

                    {/**Металка**/}
                    // The throwing knife goes into the equipment slot with one use, and
                    // OffhandType is set to match.
                    if (Message == "!tk")
                    {
                        int TKCostI = Convert.ToInt32(TKCost);

                        if (Points[Client.XUID] < TKCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                        else
                        {

                            Client.Other.Equipment = GetWeapon("throwingknife_mp");
                            Client.Ammo.EquipmentAmmo = 1;



                            Client.Other.OffhandType = EquipementTypes.THROWINGKNIFE;

                            Points[Client.XUID] = Points[Client.XUID] - TKCostI;
                        }


                        return ChatType.ChatNone;
                    }



                    {/**Перки**/ }
                    {/**Убийца**/ }
                    // The axis !cb grants the same perk as the allied one, at CB_ZCost, 250 by
                    // default.
                    if (Message == "!cb")
                    {
                        int CB_ZCostI = Convert.ToInt32(CB_ZCost);

                        if (Points[Client.XUID] < CB_ZCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                        else
                        {
                            Client.Other.SetPerk(GetPerk("specialty_coldblooded"));
                            Points[Client.XUID] = Points[Client.XUID] - CB_ZCostI;
                        }
                        return ChatType.ChatNone;
                    }

                    {/**Сталкер**/ }
                    // The axis !s grants the stalker perk at Stalker_ZCost, 200 by default.
                    if (Message == "!s")
                    {
                        int Stalker_ZCostI = Convert.ToInt32(Stalker_ZCost);

                        if (Points[Client.XUID] < Stalker_ZCostI) { iPrintLnBold("^1Не хватает очков!", Client); }

                        else
                        {
                            Client.Other.SetPerk(GetPerk("specialty_stalker"));
                            Points[Client.XUID] = Points[Client.XUID] - Stalker_ZCostI;
                        }
                        return ChatType.ChatNone;
                    }

                }

            }
            catch (Exception ex)
            {
                // A failed lookup or price conversion is shown to the sender as a chat line.
                iPrintLn("[^1DEV^7]: " + ex.Message, Client);
            }

            // Returns the ChatType with value 0 for messages that matched no command and for those
            // whose handling threw.
            return 0;
        }

        /// <summary>
        /// Returns null for every XUID.
        /// </summary>
        public override string OnCheckBan(string xuid)
        {
            return null;
        }

        public override void OnMapChange()
        {
        }

        public override void OnFastRestart()
        {
        }




        /// <summary>
        /// Sends a message to everyone, with a null client, when a player's kill count is exactly
        /// 100. A count of 99 or 101 prints nothing, so each call announces a player at most once
        /// for that exact count.
        /// </summary>
        private void unrealTournament(ServerClient client)
        {
            if (client.Stats.Kills == 100)
            {
                iPrintLn(client.Name + " набил уже ^3 100 килов!", null);
                iPrintLnBold(client.Name + " набил уже ^3 100 килов!", null);
            }
        }
        /// <summary>
        /// Loads a player's stored points into the dictionary, or creates a row at 0 for a new
        /// XUID. It must run for an XUID before any other member indexes Points with that key.
        /// </summary>
        private void AddKey(string XUID)
        {
            var cmd2 = connection.CreateCommand();
            // Makes sure the table exists before the lookup, with an integer Point column and a
            // string XUID column.
            cmd2.CommandText = "CREATE TABLE IF NOT EXISTS Points ( Point INT,XUID VARCHAR(255))";
            cmd2.ExecuteNonQuery();

            var cmd = connection.CreateCommand();
            // Selects every column only to find out whether a row exists. The values themselves
            // are not used.
            cmd.CommandText = "select * from Points WHERE XUID = @xuid";
            cmd.Parameters.AddWithValue("@xuid", XUID);
            var dr = cmd.ExecuteReader();

            // Stays empty when no row matches. Any matching row adds text, which makes the string
            // non-empty.
            string output = "";
            while (dr.Read())
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    output += dr.GetValue(i).ToString();
                }

            // Closed before the next command on the same connection, which Connector/NET requires
            // while a reader is open.
            dr.Close();

            // New player: the dictionary entry starts at 0 and a matching row with Point 0 is
            // inserted.
            if (string.IsNullOrEmpty(output))
            {
                Points.Add(XUID, 0);
                cmd = connection.CreateCommand();
                cmd.CommandText = "INSERT INTO Points (Point, XUID) VALUES (0, @xuid)";
                cmd.Parameters.AddWithValue("@xuid", XUID);
                cmd.ExecuteNonQuery();
            }
            else
            {
                // Existing player: reads Point alone and parses it. Example: a stored 350 becomes
                // "350" and then the integer 350.
                cmd = connection.CreateCommand();
                cmd.CommandText = "select `Point` from Points WHERE XUID = @xuid";
                cmd.Parameters.AddWithValue("@xuid", XUID);
                MySqlDataReader dr2 = cmd.ExecuteReader();

                string output2 = "";
                while (dr2.Read())
                    for (int i = 0; i < dr2.FieldCount; i++)
                    {
                        output2 += dr2.GetValue(i).ToString();
                    }

                Points.Add(XUID, int.Parse(output2));
                // The reader is closed after the dictionary entry is added, so the connection is
                // free for the next command.
                dr2.Close();
            }

        }

        public override void OnPlayerSpawned(ServerClient Client)
        {

            // Every spawn shows the hint about !shop, whatever the player's team.
            iPrintLnBold("^2Ведите ^1!shop^2 чтобы увидеть что можно купить за очки.", Client);

            // Reads the player's entry. If that lookup throws, the perk-clearing step below is
            // never reached.
            int clientPoints = Points[Client.XUID];

            string clear_perks_onspawn = GetServerCFG("mw3shop", "clear_perks_onspawn", "");
            // Only the exact text "true" clears all perks, bought ones included, on every spawn.
            if (clear_perks_onspawn == "true") { Client.Other.ClearPerks(); }
        }
    }
}
