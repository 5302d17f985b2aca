using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game through the host: its scene builders, its command reader and, where a job
// needs it, the stand-in game server on a free loopback port.
public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    GameServer server;

    public Play(string device = "device-1", string version = "5", bool with_server = true, int latest = 0, int minimum = 0, string prefs = null)
    {
        int port = free_port();
        if (with_server) server = new GameServer(port, latest, minimum);
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
        Environment.SetEnvironmentVariable("DEVICE_ID", device);
        Environment.SetEnvironmentVariable("VERSION_CODE", version);
        this.prefs = prefs ?? Path.GetTempFileName();
        Environment.SetEnvironmentVariable("PLAYER_PREFS", this.prefs);
        Console.SetOut(output);
        Console.SetError(TextWriter.Null);
        Restart();
    }

    public readonly string prefs;

    // A new start of the program: the statics of a fresh process, then the host's start.
    public void Restart()
    {
        foreach (FieldInfo f in typeof(Game_Manager).GetFields(BindingFlags.Public | BindingFlags.Static))
            f.SetValue(null, f.FieldType == typeof(List<string>) ? new List<string>() : f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Scenes.Start();
    }

    static int free_port()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    // Runs the commands and gives what they printed.
    public string Do(params string[] lines)
    {
        int mark = output.GetStringBuilder().Length;
        foreach (string line in lines) Commands.Run(line);
        return output.ToString().Substring(mark);
    }

    public BoardController board { get { return BoardController.instance; } }

    // Posts to the game server as the game does, and gives its answer.
    public static string Post(string link, string json)
    {
        using (HttpClient client = new HttpClient())
            return client.PostAsync(Environment.GetEnvironmentVariable("GAME_SERVER") + link, new StringContent(json))
                .Result.Content.ReadAsStringAsync().Result;
    }

    public void Dispose()
    {
        server?.Stop();
        Console.SetOut(console);
    }

    // A local game of N players named A, B, C, D, from the menu.
    public void Local(int players)
    {
        Do("wait 3", "click Button_Handler.on_click_local_multilayer", "wait 0.1", "click local_setting.on_player_count " + players,
           "type player1_name Anna", "type player2_name Bert", "type player3_name Cleo", "type player4_name Dora",
           "click Button_Handler.on_clip_play", "wait 0.1");
    }

    public void Computer() { Do("wait 3", "click Button_Handler.on_click_computer", "wait 0.1"); }

    // A seed whose first roll is this value.
    public static int seed_for(int value)
    {
        int s = 0;
        while (new System.Random(s).Next(1, 7) != value) s++;
        return s;
    }

    public token piece(int colour, int number) { return board.token_Master_List[colour][number - 1].GetComponent<token>(); }

    // Puts a token on the square at this position of its track, its home slot freed.
    public token place(int colour, int number, int position)
    {
        token t = piece(colour, number);
        box_script box = board.box_Master_List[colour][position - 1].GetComponent<box_script>();
        t.is_dead = false;
        t.position = position;
        t.global_pos = box.box_pos;
        t.token_ai_pos = box.box_ai_pos;
        t.adjust_no = box.adjust_no;
        t.transform.position = box.transform.position;
        if (t.his_home != null)
        {
            t.his_home.GetComponent<box_script>().home_pos = 0;
            t.his_home = null;
        }
        return t;
    }

    // The die shows this value for the turn's player, as after the roll's animation.
    public void Roll(int value, float seconds = 3)
    {
        board.die = value;
        board.after_die();
        Do("wait " + seconds);
    }
}
