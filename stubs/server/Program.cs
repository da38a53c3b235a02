/*
 * Stand-in for the game server that hosts the plugin; the game itself is not rebuilt.
 * Usage: server SV_CONFIG.INI PLUGIN.DLL...  It loads each CPlugin of each DLL, calls OnServerLoad,
 * then takes typed lines: connect N XUID TEAM NAME, spawn N, say N TEXT, damage A V WEAPON AMOUNT,
 * status, quit; any other line is a console command. It keeps a console window through the user32
 * stand-in (stubs/user32) and its handle at the address where the game's process holds it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Addon
{
    static class Program
    {
        internal static readonly Dictionary<int, ServerClient> Clients = new Dictionary<int, ServerClient>();
        static readonly List<CPlugin> plugins = new List<CPlugin>();
        static readonly StringBuilder console = new StringBuilder();
        static IntPtr consoleText;

        [DllImport("libuser32.so")]
        static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string title);

        [DllImport("libuser32.so")]
        static extern int SendMessageTimeout(IntPtr hWnd, uint msg, uint wParam, string lParam, uint flags, uint timeout, IntPtr result);

        [DllImport("libc")]
        static extern IntPtr mmap(IntPtr address, UIntPtr length, int protection, int flags, int fd, IntPtr offset);

        static void Main(string[] args)
        {
            CPlugin.ConfigPath = args[0];
            // The game's process holds its console window's handle at 0x5933A50: map that page
            // (read and write; private, anonymous, fixed without replacing) and store it there.
            if (mmap(new IntPtr(0x5933000), 4096, 3, 0x100022, -1, IntPtr.Zero) != new IntPtr(0x5933000))
                throw new InvalidOperationException("the page at 0x5933000 could not be mapped");
            var window = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "ConsoleWindowClass", null);
            Marshal.WriteIntPtr(new IntPtr(0x5933A50), window);
            consoleText = FindWindowEx(window, FindWindowEx(window, IntPtr.Zero, "Edit", null), "Edit", null);

            string user32 = Path.Combine(AppContext.BaseDirectory, "libuser32.so");
            foreach (var path in args.Skip(1))
            {
                var assembly = Assembly.LoadFrom(path);
                NativeLibrary.SetDllImportResolver(assembly, (name, _, _) =>
                    name.Equals("user32.dll", StringComparison.OrdinalIgnoreCase) ? NativeLibrary.Load(user32) : IntPtr.Zero);
                foreach (var type in assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(CPlugin)) && !t.IsAbstract))
                    plugins.Add((CPlugin)Activator.CreateInstance(type));
            }
            Call(p => p.OnServerLoad());

            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
                Command(line, line.Split(' '));
        }

        static void Command(string line, string[] word)
        {
            switch (word[0])
            {
                case "connect":
                    var client = new ServerClient { ClientNum = int.Parse(word[1]), XUID = word[2], Team = Enum.Parse<Teams>(word[3], true), Name = string.Join(" ", word.Skip(4)) };
                    string refusal = null;
                    Call(p => refusal ??= p.OnCheckBan(client.XUID));
                    if (refusal != null)
                    {
                        Print(client.Name + " refused: " + refusal);
                        return;
                    }
                    Clients[client.ClientNum] = client;
                    Print(client.Name + " connected");
                    Call(p => p.OnPlayerConnect(client));
                    break;
                case "spawn":
                    var spawned = Clients[int.Parse(word[1])];
                    spawned.Other.Health = spawned.Other.MaxHealth;
                    Call(p => p.OnPlayerSpawned(spawned));
                    break;
                case "say":
                    var sender = Clients[int.Parse(word[1])];
                    string text = string.Join(" ", word.Skip(2));
                    bool handled = false;
                    Call(p => handled |= p.OnSay(text, sender) == ChatType.ChatNone);
                    if (!handled) Tell(null, " chat", sender.Name + ": " + text);
                    break;
                case "damage":
                    ServerClient attacker = Clients[int.Parse(word[1])], victim = Clients[int.Parse(word[2])];
                    int damage = int.Parse(word[4]);
                    Call(p => damage = p.OnPlayerDamaged(attacker, victim, word[3], damage));
                    bool alive = victim.Other.Health > 0;
                    victim.Other.Health -= damage;
                    if (alive && victim.Other.Health <= 0)
                    {
                        attacker.Stats.Kills++;
                        Print(attacker.Name + " killed " + victim.Name);
                    }
                    break;
                case "status":
                    foreach (var c in Clients.Values)
                        Print($"{c.ClientNum} {c.Name} team={c.Team} health={c.Other.Health}/{c.Other.MaxHealth} kills={c.Stats.Kills}"
                            + $" primary={CPlugin.Weapons[c.Other.PrimaryWeapon]} current={CPlugin.Weapons[c.Other.CurrentWeapon]}"
                            + $" akimbo={c.Other.PrimaryWeaponAkimbo}/{c.Other.SecondaryWeaponAkimbo}"
                            + $" ammo={c.Ammo.PrimaryAmmoClip}+{c.Ammo.PrimaryAmmo} secondaryclip={c.Ammo.SecondaryAmmoClip}"
                            + $" equipment={CPlugin.Weapons[c.Other.Equipment]}x{c.Ammo.EquipmentAmmo}"
                            + $" offhand={CPlugin.Weapons[c.Other.OffhandWeapon]}x{c.Ammo.OffhandAmmo}/{c.Other.OffhandType}"
                            + $" perks={string.Join(",", c.Other.Perks.Select(perk => CPlugin.Perks[perk]))}");
                    break;
                default:
                    Print("]" + line);
                    break;
            }
        }

        // A plugin's exception is shown on the console, as the server does, and the server goes on.
        static void Call(Action<CPlugin> callback)
        {
            foreach (var plugin in plugins)
            {
                try { callback(plugin); }
                catch (Exception e) { Print("plugin error: " + e.Message); }
            }
        }

        // A console line: printed, and kept in the console window's text.
        internal static void Print(string line)
        {
            lock (console)
            {
                Console.WriteLine(line);
                console.Append(line).Append("\r\n");
                SendMessageTimeout(consoleText, 0x000C /* WM_SETTEXT */, 0, console.ToString(), 0, 0, IntPtr.Zero);
            }
        }

        // What one player sees, or every player when client is null.
        internal static void Tell(ServerClient client, string kind, string message)
        {
            lock (console) Console.WriteLine("[" + (client == null ? "all" : client.Name) + kind + "] " + message);
        }
    }
}
