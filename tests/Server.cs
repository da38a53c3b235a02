using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using MySql.Data.MySqlClient;

namespace mw3shop.Tests
{
    // The server stand-in with the plugin loaded, as the README's start command runs it, on a copy of sv_config.ini.
    sealed class Server : IDisposable
    {
        /// <summary>
        /// The output folder sits four levels under the repository root, for example
        /// Root/tests/bin/Debug/&lt;framework&gt;/, so going up four directories reaches Root.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        /// <summary>
        /// The same output subpath, such as bin/Debug/&lt;framework&gt;, is reused under
        /// stubs/server and src to find server.dll and mw3shop.dll built the same way.
        /// </summary>
        static readonly string Bin = Path.GetRelativePath(Path.Combine(Root, "tests"), AppContext.BaseDirectory);
        /// <summary>
        /// Used only by Sql for the tests' own reads and writes of player balances.
        /// </summary>
        public const string Database = "SERVER=localhost;DATABASE=mw3shop;UID=mw3shop;PASSWORD=mw3shop;";

        /// <summary>
        /// GetTempFileName creates an empty file, which the constructor overwrites with the edited
        /// config.
        /// </summary>
        public readonly string Config = Path.GetTempFileName();
        readonly Process process;
        readonly StringBuilder output = new StringBuilder();

        // edit changes sv_config.ini's text before the server starts.
        public Server(Func<string, string> edit = null)
        {
            string text = File.ReadAllText(Path.Combine(Root, "sv_config.ini"));
            File.WriteAllText(Config, edit == null ? text : edit(text));
            // UTF8Encoding(false) writes no byte-order mark, which would otherwise prefix the
            // first typed line and spoil its first word.
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardInputEncoding = new UTF8Encoding(false),
            };
            // Argument order follows the server's usage: the config path first, then each plugin
            // DLL.
            start.ArgumentList.Add(Path.Combine(Root, "stubs/server", Bin, "server.dll"));
            start.ArgumentList.Add(Config);
            start.ArgumentList.Add(Path.Combine(Root, "src", Bin, "mw3shop.dll"));
            process = Process.Start(start);
            // The handler runs on another thread while tests read Output, so both sides lock the
            // buffer.
            process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
        }

        public string Output { get { lock (output) return output.ToString(); } }

        public void Send(params string[] lines)
        {
            foreach (var line in lines) process.StandardInput.WriteLine(line);
            // Flushing makes the lines reach the server at once, which WaitFor and the later file
            // edits depend on.
            process.StandardInput.Flush();
        }

        public void WaitFor(string text)
        {
            // Polls for at most 200 × 50 ms = 10 s and returns silently on timeout, leaving the
            // test's assertions to report the missing text.
            for (int i = 0; i < 200 && !Output.Contains(text); i++) Thread.Sleep(50);
        }

        public string Quit()
        {
            Send("quit");
            // Waiting without a timeout also waits for the redirected output to be read to its
            // end, so the returned text is complete.
            process.WaitForExit();
            return Output;
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            File.Delete(Config);
        }

        // Starts a server, types the lines, quits and gives back all it printed.
        public static string Run(params string[] lines) => RunWith(null, lines);

        public static string RunWith(Func<string, string> edit, params string[] lines)
        {
            using var server = new Server(edit);
            server.Send(lines);
            return server.Quit();
        }

        public static string NewXuid() => Guid.NewGuid().ToString("N");

        // A stored row for the XUID, as a player who played before has.
        public static void Store(string xuid, int points)
        {
            // The table is created first so a seed works even before the plugin has ever run
            // against this database.
            Sql("CREATE TABLE IF NOT EXISTS Points ( Point INT,XUID VARCHAR(255))", xuid);
            Sql("INSERT INTO Points (Point, XUID) VALUES (@point, @xuid)", xuid, points);
        }

        /// <summary>
        /// ExecuteScalar gives null when no row matches, which becomes a null int?.
        /// </summary>
        public static int? Stored(string xuid) => (int?)Sql("SELECT Point FROM Points WHERE XUID = @xuid", xuid);

        /// <summary>
        /// Both parameters are bound on every call, and a statement that names neither ignores
        /// them; point is 0 unless given.
        /// </summary>
        static object Sql(string text, string xuid, int point = 0)
        {
            using var connection = new MySqlConnection(Database);
            connection.Open();
            var command = new MySqlCommand(text, connection);
            command.Parameters.AddWithValue("@xuid", xuid);
            command.Parameters.AddWithValue("@point", point);
            return command.ExecuteScalar();
        }
    }
}
