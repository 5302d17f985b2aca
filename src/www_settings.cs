/*
 * Drives the player-name panel: each edit in the InputField is written to Game_Manager.my_name and
 * PlayerPrefs "name", and ok becomes usable only for names longer than three characters.
 * on_name_click slides the panel to its origin and on_ok slides it away, each updating the
 * greeting and Main_menu's open flag; on_ok also empties the four leaderboard lists.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class www_settings : MonoBehaviour {

	public Button ok;
	public Button back;
	public InputField input;
	public Text my_name;
	public static www_settings instance;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		}
	}

	// Use this for initialization
	void Start () {
		input.text = Game_Manager.my_name;
		// The limit is strict: "abc" keeps ok disabled, while "abcd" enables it through
		// make_connect_interactable_true.
		if (input.text.Length<=3 || input.text==null) {
			ok.interactable=false;
		}
		if (input.text.Length>3) {
			make_connect_interactable_true();
		}
	}

	public void on_value_changed()
	{
		Game_Manager.my_name = input.text;
		PlayerPrefs.SetString ("name", input.text);
		if (input.text.Length<=3 || input.text==null) {
			ok.interactable=false;
		}
		else{
			make_connect_interactable_true();
		}
	}

	public void on_ok()
	{
			audio_manager.instance.clickPlay();
			Game_Manager.list_comp_name.Clear();
			Game_Manager.list_comp_score.Clear();
			Game_Manager.list_multi_name.Clear();
			Game_Manager.list_multi_score.Clear();
			my_name.text = "Hello, "+Game_Manager.my_name;
			// Moves the panel 3040 units down over 0.75 s, slower than the 0.35 s opening slide.
			transform.DOLocalMove (new Vector3 (0, -3040, 0), 0.75f);
			Main_menu.instance.is_www_seting_panel_open=false;
	}

	public void on_name_click()
	{
			audio_manager.instance.clickPlay();
			my_name.text = "Hello, "+Game_Manager.my_name;
			transform.DOLocalMove (new Vector3 (0, 0, 0), 0.35f);
			Main_menu.instance.is_www_seting_panel_open=true;
	}


	// Update is called once per frame
	void Update () {
		
	}

	public void make_connect_interactable_true()
	{
		if (input.text.Length>3) {			
			ok.interactable=true;	
		}
	}
}
