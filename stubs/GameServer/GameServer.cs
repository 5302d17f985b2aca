// Stand-in for the game's web server, which Private_services posts to: on 127.0.0.1, all in memory,
// each answer computed from what was posted. Each link takes a small JSON body and answers JSON.
//   dotnet run --project stubs/GameServer -- --port 8765 --latest V --minimum V
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
    sealed class Player
    {
        public string unique, name;
        public int vscomputer, vsmulti;
    }

    readonly HttpListener listener = new HttpListener();
    readonly List<Player> players = new List<Player>();
    readonly int latest, minimum;

    public GameServer(int port, int latest, int minimum)
    {
        this.latest = latest;
        this.minimum = minimum;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(serve) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    public static void Main(string[] args)
    {
        int value(string name, int fallback)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : fallback;
        }
        int port = value("--port", 8765);
        new GameServer(port, value("--latest", 0), value("--minimum", 0));
        Console.WriteLine("game server on http://127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    void serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            JsonNode answer;
            try
            {
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                JsonObject request = JsonNode.Parse(body) as JsonObject ?? new JsonObject();
                lock (players) answer = handle(context.Request.Url.AbsolutePath.Trim('/'), request);
            }
            catch (JsonException) { answer = new JsonObject { ["status"] = 0 }; }
            byte[] bytes = Encoding.UTF8.GetBytes(answer?.ToJsonString() ?? "{}");
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    static string text(JsonObject request, string key)
    {
        JsonNode v = request[key];
        return v == null ? "" : v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();
    }

    static int number(JsonObject request, string key) { return int.TryParse(text(request, key), out int i) ? i : 0; }

    JsonObject status(int s) { return new JsonObject { ["status"] = s }; }

    JsonNode handle(string path, JsonObject request)
    {
        Player player = players.FirstOrDefault(p => p.unique == text(request, "unique") && p.unique != "");
        switch (path)
        {
            case "ads_settings":
                int version = number(request, "version");
                return new JsonObject
                {
                    ["main_menu_banner"] = 1, ["computer_banner"] = 1, ["online_banner"] = 1, ["exit_inter"] = 1, ["unityad"] = 0,
                    ["version_control"] = version < minimum ? 2 : version < latest ? 1 : 0,
                };
            case "add_user":
                if (text(request, "unique") == "" || text(request, "name") == "") return status(0);
                if (player == null) players.Add(player = new Player { unique = text(request, "unique") });
                player.name = text(request, "name");
                return status(1);
            case "vscomputer":
            case "vsmulti":
                if (player == null) return status(0);
                if (path == "vscomputer") player.vscomputer += number(request, "score");
                else player.vsmulti += number(request, "score");
                return status(1);
            case "vs_comp_get_set":
                if (player == null) return status(0);
                if (request.ContainsKey("score")) player.vscomputer = number(request, "score");
                JsonObject score = status(1);
                score["score"] = player.vscomputer;
                return score;
            case "leaderboard":
                if (player == null) return status(0);
                JsonObject msg = new JsonObject();
                table(msg, "vscomputer", p => p.vscomputer, player);
                table(msg, "vsmulti", p => p.vsmulti, player);
                JsonObject answer = status(1);
                answer["msg"] = msg;
                return answer;
            default:
                return null;
        }
    }

    // The top ten by total, and the asking player's own row with its rank.
    void table(JsonObject msg, string kind, Func<Player, int> total, Player me)
    {
        List<Player> ranked = players.OrderByDescending(total).ToList();
        msg["all" + kind] = new JsonArray(ranked.Take(10).Select(p => (JsonNode)new JsonObject { ["name"] = p.name, [kind] = total(p) }).ToArray());
        msg["myrank" + kind] = new JsonArray(new JsonObject { ["name"] = me.name, ["rank"] = ranked.IndexOf(me) + 1, [kind] = total(me) });
    }
}
