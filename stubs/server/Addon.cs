/*
 * Stand-in for the game server's Addon plugin framework: only the members that src/mw3shop.cs
 * uses. The game itself is not rebuilt; Program.cs holds the players and prints what they see.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Addon
{
    public enum Teams { SPECTATOR, ALLIES, AXIS }

    // 0 lets the message go on to chat as usual.
    public enum ChatType { ChatNone = 1 }

    public enum EquipementTypes { THROWINGKNIFE = 1 }

    public class ClientStats
    {
        public int Kills;
    }

    public class ClientAmmo
    {
        public int PrimaryAmmo, PrimaryAmmoClip, SecondaryAmmoClip, EquipmentAmmo, OffhandAmmo;
    }

    public class ClientOther
    {
        public int Health = 100, MaxHealth = 100;
        public int PrimaryWeapon, CurrentWeapon, Equipment, OffhandWeapon;
        public bool PrimaryWeaponAkimbo, SecondaryWeaponAkimbo;
        public EquipementTypes OffhandType;
        public readonly List<int> Perks = new List<int>();

        public void SetPerk(int perk) => Perks.Add(perk);

        public void ClearPerks() => Perks.Clear();
    }

    public class ServerClient
    {
        public int ClientNum;
        public string Name, XUID;
        public Teams Team;
        public ClientOther Other = new ClientOther();
        public ClientAmmo Ammo = new ClientAmmo();
        public ClientStats Stats = new ClientStats();
    }

    public abstract class CPlugin
    {
        // Names handed out by GetWeapon and GetPerk; a number is its name's place in the list.
        internal static readonly List<string> Weapons = new List<string> { "none" }, Perks = new List<string> { "none" };
        internal static string ConfigPath;

        public virtual void OnServerLoad() { }
        public virtual void OnServerFrame() { }
        public virtual void OnPlayerConnect(ServerClient Client) { }
        public virtual string OnCheckBan(string xuid) => null;
        public virtual ChatType OnSay(string Message, ServerClient Client) => 0;
        public virtual int OnPlayerDamaged(ServerClient Attacker, ServerClient Victim, string Weapon, int Damage) => Damage;
        public virtual void OnPlayerSpawned(ServerClient Client) { }
        public virtual void OnMapChange() { }
        public virtual void OnFastRestart() { }

        public void ServerPrint(string message) => Program.Print(message);

        public void iPrintLn(string message, ServerClient client) => Program.Tell(client, "", message);

        public void iPrintLnBold(string message, ServerClient client) => Program.Tell(client, " bold", message);

        public void TellClient(int clientNum, string message, bool flag) => Program.Tell(Program.Clients[clientNum], " tell", message);

        public int GetWeapon(string name) => Number(Weapons, name);

        public int GetPerk(string name) => Number(Perks, name);

        static int Number(List<string> names, string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }

        // sv_config.ini is read as it stands on every call; section and key names match whatever their case.
        public string GetServerCFG(string section, string key, string defaultValue)
        {
            var lines = File.ReadAllLines(ConfigPath);
            int at = Find(lines, section, key, out _);
            return at < 0 ? defaultValue : lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
        }

        public void SetServerCFG(string section, string key, string value)
        {
            var lines = File.ReadAllLines(ConfigPath).ToList();
            int at = Find(lines, section, key, out int end);
            if (at >= 0) lines[at] = key + "=" + value;
            else if (end >= 0) lines.Insert(end, key + "=" + value);
            else lines.AddRange(new[] { "[" + section + "]", key + "=" + value });
            File.WriteAllLines(ConfigPath, lines);
        }

        // The line of the key in the section, or -1; end is the line after the section's header or last key, or -1 without the section.
        static int Find(IList<string> lines, string section, string key, out int end)
        {
            end = -1;
            bool inside = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    inside = string.Equals(line.Trim('[', ']'), section, StringComparison.OrdinalIgnoreCase);
                    if (inside) end = i + 1;
                    continue;
                }
                if (!inside || !line.Contains('=')) continue;
                end = i + 1;
                if (string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }
    }
}
