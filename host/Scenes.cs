// The host plays the engine's part: these builders make each scene's objects and the Inspector
// values that its scripts read, as the engine would load them from the game's scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The index of a colour in this order is its c in board_scene: start square, row of boxes and
    /// home-column numbers.
    /// </summary>
    public static readonly string[] colours = { "yellow", "green", "red", "blue" };
    /// <summary>
    /// Start squares on the 52-square track, in the same order as colours.
    /// </summary>
    static readonly int[] start_squares = { 1, 14, 27, 40 };

    // Length of the dice clips, which end in the event "stop".
    public const float dice_clip = 0.5f;

    /// <summary>
    /// Only an unset variable falls back; a variable set to empty gives the empty string.
    /// </summary>
    static string setting(string name, string fallback) { return Environment.GetEnvironmentVariable(name) ?? fallback; }

    // A fresh start of the game: the scenes registered and "loader" loaded in the first frame.
    public static void Start()
    {
        // The engine is reset before the scenes are registered, so every Start begins with fresh
        // state.
        Engine.Reset();
        Engine.RegisterScene("loader", loader_scene);
        Engine.RegisterScene("Main_menu", main_menu_scene);
        // The rules scene holds only a Button_Handler.
        Engine.RegisterScene("rules", () => add<Button_Handler>("Button_Handler"));
        Engine.RegisterScene("local_setting", local_setting_scene);
        Engine.RegisterScene("leaderboard", leaderboard_scene);
        Engine.RegisterScene("Gameplay", () => board_scene(1));
        Engine.RegisterScene("computer", () => board_scene(2));
        SceneManager.LoadScene("loader");
        Engine.Frame();
    }

    static GameObject obj(string name, GameObject parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static T add<T>(string name, GameObject parent = null) where T : Component { return (T)add(typeof(T), name, parent); }

    // A Button comes with its Image, a TextMesh with its Renderer.
    static Component add(Type type, string name, GameObject parent)
    {
        // A Button gets its Image added first; a TextMesh gets a Renderer after it; any other type
        // stands alone.
        Type[] types = type == typeof(Button) ? new[] { typeof(Image), type }
            : type == typeof(TextMesh) ? new[] { type, typeof(Renderer) } : new[] { type };
        return obj(name, parent, types).GetComponent(type);
    }

    static List<Sprite> sprites(string name, int count)
    {
        // Names are 1-based: sprites("dice", 6) gives dice_1 to dice_6.
        return Enumerable.Range(1, count).Select(i => new Sprite { name = name + "_" + i }).ToList();
    }

    /// <summary>
    /// The field must be public; for an unknown name GetField gives null and SetValue then throws a
    /// NullReferenceException.
    /// </summary>
    static void set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }

    // Every field still empty gets its own object: a panel (a name with "panel", or "paused") is a
    // RectTransform closed at scale zero; a component field gets an object with that component.
    static void fill(Component target)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields set earlier are kept, so builders call fill after their own assignments;
            // value-type fields never box to null and are also skipped. A plain GameObject field
            // gets a bare object, and a component field gets an object made by add under the
            // field's name, so a Button also gets its Image.
            if (f.GetValue(target) != null) continue;
            if (f.FieldType == typeof(Sprite)) f.SetValue(target, new Sprite { name = f.Name });
            else if (f.FieldType == typeof(GameObject) && (f.Name.Contains("panel") || f.Name == "paused"))
            {
                // Panels are made at the root with no parent.
                GameObject panel = obj(f.Name, null, typeof(RectTransform));
                panel.transform.localScale = Vector3.zero;
                f.SetValue(target, panel);
            }
            else if (f.FieldType == typeof(GameObject)) f.SetValue(target, obj(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(target, add(f.FieldType, f.Name, null));
        }
    }

    // The objects kept across loads: Game_Manager, audio_manager with its sources, Private_services
    // with its links to GAME_SERVER; and the logo.
    static void loader_scene()
    {
        add<Game_Manager>("Game_Manager");
        audio_manager audio = add<audio_manager>("audio_manager");
        // Each AudioSource field of audio_manager gets a child object of its own, named after the
        // field.
        foreach (FieldInfo f in typeof(audio_manager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            f.SetValue(audio, add<AudioSource>(f.Name, audio.gameObject));
        loader logo = add<loader>("loader");
        logo.logo = add<Image>("logo");
        // The logo starts fully transparent, with alpha 0.
        logo.logo.color = new Color(1, 1, 1, 0);
        Private_services services = add<Private_services>("Private_services");
        // With no GAME_SERVER set, the links point at the default address of the GameServer stub,
        // which answers each of the six paths below.
        string server = setting("GAME_SERVER", "http://127.0.0.1:8765");
        services._add_user_link = server + "/add_user";
        services._leaderboard_link = server + "/leaderboard";
        services._vscomputer_link = server + "/vscomputer";
        services._vsmulti_link = server + "/vsmulti";
        services._ads_settings = server + "/ads_settings";
        services._vs_comp_get_set = server + "/vs_comp_get_set";
        add<Button_Handler>("Button_Handler");
    }

    static void main_menu_scene()
    {
        fill(add<Main_menu>("Main_menu"));
        www_settings name_panel = add<www_settings>("www_settings");
        name_panel.transform.localPosition = new Vector3(0, -3040, 0);
        // The panel's button, label and input are its children.
        name_panel.ok = add<Button>("ok", name_panel.gameObject);
        name_panel.back = add<Button>("back", name_panel.gameObject);
        name_panel.my_name = add<Text>("my_name", name_panel.gameObject);
        name_panel.input = add<InputField>("input", name_panel.gameObject);
        // Every change to the input's text calls on_value_changed.
        name_panel.input.onValueChanged = text => name_panel.on_value_changed();
        add<PluginManager>("PluginManager");
        add<FlurryManager>("FlurryManager");
        add<LocalPushNotificationScript>("LocalPushNotificationScript");
        add<AdmobManager>("AdmobManager");
        add<FirebaseManager>("FirebaseManager");
        fill(add<Button_Handler>("Button_Handler"));
    }

    static void local_setting_scene()
    {
        local_setting setting = add<local_setting>("local_setting");
        fill(setting);
        // All four name fields share one handler, which copies all four names into Game_Manager
        // each time.
        foreach (InputField field in new[] { setting.player1_name, setting.player2_name, setting.player3_name, setting.player4_name })
            field.onValueChanged = text => setting.on_name_changed();
        add<Button_Handler>("Button_Handler");
    }

    static void leaderboard_scene()
    {
        leaderboard board = add<leaderboard>("leaderboard");
        board.vs_comp_sprites = sprites("vs_comp", 2);
        board.vs_multi_sprites = sprites("vs_multi", 2);
        // Eleven rows, each with a rank, a name and a score Text, named 1-based; fill runs after,
        // so these lists are kept.
        for (int i = 0; i < 11; i++)
        {
            board.ranks.Add(add<Text>("rank_" + (i + 1)));
            board.names.Add(add<Text>("name_" + (i + 1)));
            board.scores.Add(add<Text>("score_" + (i + 1)));
        }
        fill(board);
        add<Button_Handler>("Button_Handler");
    }

    // "Gameplay" (mode 1, local or online) and "computer" (mode 2, with computer_ai).
    static void board_scene(int mode)
    {
        // The camera carries NewBehaviourScript, whose stable() the board uses to level it.
        obj("Main Camera", null, typeof(Camera), typeof(NewBehaviourScript));
        add<rotate_ring>("ring");
        add<Button_Handler>("Button_Handler");
        BoardController board = add<BoardController>("BoardController");
        board.mode = mode;
        // Only the computer scene has computer_ai and the player1 and computer objects.
        if (mode == 2)
        {
            add<computer_ai>("computer_ai");
            obj("player1");
            obj("computer");
        }
        for (int c = 0; c < 4; c++)
        {
            string colour = colours[c];
            List<GameObject> boxes = new List<GameObject>();
            // 57 boxes per colour: k 0 to 50 are 51 squares on the shared track, and k 51 to 56
            // are 6 squares off it.
            for (int k = 0; k < 57; k++)
            {
                box_script box = add<box_script>(colour + "_box_" + (k + 1));
                // Each colour's boxes lie in their own row: x is k and y is 10 times c.
                box.transform.position = new Vector3(k, 10 * c);
                if (k <= 50)
                {
                    // The track numbering starts at the colour's start square and wraps after 52:
                    // for green (start 14), k 0 gives 14, k 38 gives 52, k 39 gives 1 and k 50
                    // gives 12.
                    box.box_pos = (start_squares[c] - 1 + k) % 52 + 1;
                    box.adjust_no = box.box_pos;
                    // This second numbering shifts by 26 around the track: red's start, 27,
                    // becomes 1, green's 14 becomes 40, and yellow's 1 becomes 27.
                    box.box_ai_pos = (box.box_pos + 25) % 52 + 1;
                }
                else
                {
                    // Boxes off the track have box_pos -1 and an adjust_no of 100 times (c+1) plus
                    // k; yellow's k 51 is 151 and blue's k 56 is 456. Only red's get a box_ai_pos,
                    // 52 to 57; the others get 0.
                    box.box_pos = -1;
                    box.adjust_no = 100 * (c + 1) + k;
                    box.box_ai_pos = colour == "red" ? k + 1 : 0;
                }
                boxes.Add(box.gameObject);
            }
            set(board, colour + "_box", boxes);
            List<GameObject> homes = new List<GameObject>();
            for (int h = 0; h < 4; h++)
            {
                box_script home = add<box_script>(colour + "_home_" + (h + 1));
                // The four home squares of each colour sit at x 60 to 63 in the colour's row.
                home.transform.position = new Vector3(60 + h, 10 * c);
                homes.Add(home.gameObject);
            }
            set(board, colour + "_home", homes);

            // Each die is a child of its holder and has an inactive three_sixes child; for c 0 the
            // board's field is named yellowe_dice, so that name is built apart.
            GameObject holder = obj(colour + "_dice_holder");
            GameObject die = obj(colour + "_dice", holder, typeof(SpriteRenderer), typeof(Animator), typeof(dice));
            die_clip(die);
            obj("three_sixes", die).SetActive(false);
            set(board, c == 0 ? "yellowe_dice" : colour + "_dice", die);

            SpriteRenderer border = obj("boder_" + colour, null, typeof(SpriteRenderer), typeof(border_shine)).GetComponent<SpriteRenderer>();
            // The colour's border starts hidden.
            border.enabled = false;
            set(board, colour + "_borders", new List<SpriteRenderer> { border });

            GameObject prefab = obj(colour + "_token", null, typeof(SpriteRenderer), typeof(token));
            prefab.GetComponent<token>().type = colour;
            // Token prefabs start with is_dead set, and the token's type is the colour name.
            prefab.GetComponent<token>().is_dead = true;
            obj("shadow", prefab);
            obj("ring", prefab);
            obj("glow", prefab, typeof(SpriteRenderer));
            Engine.Prefab(prefab);
            set(board, "prefab_" + colour + "_token", prefab);

            GameObject win = obj(colour + "_win_object", null, typeof(SpriteRenderer));
            // The win object starts inactive.
            win.SetActive(false);
            set(board, colour + "_win_object", win);
            TextMesh mesh = add<TextMesh>(colour + "_mesh");
            mesh.text = colour;
            set(board, colour + "_mesh", mesh);
        }
        // The board's die_object gets the same disabled half-second clip as the four coloured
        // dice.
        board.die_object = obj("die_object", null, typeof(Image), typeof(Animator), typeof(anim_script)).GetComponent<Image>();
        die_clip(board.die_object.gameObject);
        board.dice_Sprite_List = sprites("dice", 6);
        board.win_object_sprite_list = sprites("badge", 4);
        // Each of the six arrow fields gets its own RectTransform object carrying an arrow.
        foreach (string name in new[] { "arrow", "YellowArrowAnim", "RedArrowAnim", "GreenArrowAnim", "BlueArrowAnim", "ArrowAnim" })
            set(board, name, obj(name, null, typeof(RectTransform), typeof(arrow)));
        // fill runs last, so everything set above stays and only the fields still empty are made.
        fill(board);
    }

    static void die_clip(GameObject die)
    {
        Animator animator = die.GetComponent<Animator>();
        // Each clip lasts dice_clip seconds and ends with the event "stop"; the animator starts
        // disabled.
        animator.clip_length = dice_clip;
        animator.clip_event = "stop";
        animator.enabled = false;
    }
}
