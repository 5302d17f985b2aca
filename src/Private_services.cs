/*
 * Talks to the game's server: each public method starts a coroutine that posts a small JSON body,
 * keyed by Game_Manager.unique_no and sometimes a score or the name, to a URL set in the
 * Inspector, then parses the reply with SimpleJSON. Replies land in static Game_Manager fields,
 * Game_Manager.instance flags and PlayerPrefs, and some drive Main_menu. Start fetches ad and
 * update settings; ads_set_for_play does the same for the play flow and, unless a forced update is
 * due, goes on to add_user.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using DG.Tweening;
using SimpleJSON;
using System.Text;

public class Private_services : MonoBehaviour {

	public static Private_services instance;

	/// <summary>
	/// Endpoint URLs filled in the Inspector; _vs_comp_get_set is posted to by both get_comp_score
	/// and set_comp_score, the latter adding a score field.
	/// </summary>
	public string _add_user_link;
	public string _leaderboard_link;
	public string _vscomputer_link;
	public string _vsmulti_link;
	public string _ads_settings;
	public string _vs_comp_get_set;



	void Awake(){
		// Only the first Private_services to wake is stored in instance and kept across scene
		// loads.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		}
	}

	// Use this for initialization
	void Start ()
	{
				ads_settings();
	}

	public void ads_settings()
	{
		StartCoroutine(ads_set());
	}

	IEnumerator ads_set()
	{

			string url = _ads_settings;
			JSONObject json_body = new JSONObject ();
			json_body.AddField ("version", Game_Manager.instance.game_version);

			// ASCII is enough for this body, which holds only numbers; the bodies that carry the
			// player's name are encoded as UTF-8, so no letter of it is lost.
			byte[] pData = Encoding.ASCII.GetBytes(json_body.ToString());

			WWW request= new WWW(url,pData);
			yield return request;
			if (request.error == null) {
				var json=SimpleJSON.JSON.Parse(request.text);

				Game_Manager.vscomputer_banner =json["computer_banner"].AsInt;
				Game_Manager.quite_inter=json["exit_inter"].AsInt;
				Game_Manager.unity_ads = json["unityad"].AsInt;
				// A version_control value other than 0, 1 or 2 leaves both update flags as they
				// were.
				if (json["version_control"].AsInt==2) { // force update is there
					Game_Manager.instance.is_update_available=true;
					Game_Manager.instance.is_force_update_available=true;
				}
				if (json["version_control"].AsInt==1) { // normal update is there
					Game_Manager.instance.is_update_available=true;
					Game_Manager.instance.is_force_update_available=false;
				}
				if (json["version_control"].AsInt==0) { // no update
					Game_Manager.instance.is_update_available=false;
					Game_Manager.instance.is_force_update_available=false;
				}
			}

	}

	public void ads_settings_for_play()
	{
		StartCoroutine(ads_set_for_play());
	}

	/// <summary>
	/// Unlike ads_set, this also reads the main-menu and online banner flags and acts on the
	/// result: a forced update lowers the loading panel and shows the update prompt without
	/// registering the player, while 1 or 0 continues to add_user. On a network error nothing
	/// follows, so the loading panel stays as it is.
	/// </summary>
	IEnumerator ads_set_for_play()
	{

		string url = _ads_settings;
		JSONObject json_body = new JSONObject ();
		json_body.AddField ("version", Game_Manager.instance.game_version);

		byte[] pData = Encoding.ASCII.GetBytes(json_body.ToString());

		WWW request= new WWW(url,pData);
		yield return request;
		if (request.error == null) {
			var json=SimpleJSON.JSON.Parse(request.text);

			Game_Manager.Main_menu_banner =json["main_menu_banner"].AsInt;
			Game_Manager.vscomputer_banner =json["computer_banner"].AsInt;
			Game_Manager.online_banner =json["online_banner"].AsInt;
			Game_Manager.quite_inter=json["exit_inter"].AsInt;
			Game_Manager.unity_ads = json["unityad"].AsInt;
			if (json["version_control"].AsInt==2) { // force update is there
				Game_Manager.instance.is_update_available=true;
				Game_Manager.instance.is_force_update_available=true;
				Main_menu.instance.loading_pnael_down();
				Main_menu.instance.show_force_update();
			}
			if (json["version_control"].AsInt==1) { // normal update is there
				Game_Manager.instance.is_update_available=true;
				Game_Manager.instance.is_force_update_available=false;
				add_user();
			}
			if (json["version_control"].AsInt==0) { // no update
				Game_Manager.instance.is_update_available=false;
				Game_Manager.instance.is_force_update_available=false;
				add_user();
			}
		}

	}

	public void get_computer()
	{
		StartCoroutine(get_comp_score());
	}

	/// <summary>
	/// Reconciles the computer-mode score with PlayerPrefs comp_score, where GetInt yields 0 for a
	/// missing key: a higher server score is saved locally, a higher local score is sent back
	/// through set_computer, and equal scores do nothing. Example: server 40 and local 55 calls
	/// set_computer(55); server 40 on a fresh install stores 40.
	/// </summary>
	IEnumerator get_comp_score()
	{

			string url = _vs_comp_get_set;
			JSONObject json_body = new JSONObject ();
			json_body.AddField ("unique", Game_Manager.unique_no);

			byte[] pData = Encoding.ASCII.GetBytes(json_body.ToString());

			WWW request= new WWW(url,pData);
			yield return request;
			if (request.error == null) {
				var json=SimpleJSON.JSON.Parse(request.text);
				if (json["status"].AsInt==1)
				{
					if (json["score"].AsInt> PlayerPrefs.GetInt("comp_score"))
					{
						PlayerPrefs.SetInt("comp_score",json["score"].AsInt);
					}
					else if (PlayerPrefs.GetInt("comp_score")>json["score"].AsInt)
					{
						set_computer(PlayerPrefs.GetInt("comp_score"));
					}
				}
			}
	}

	public void set_computer(int score)
	{
		StartCoroutine(set_comp_score(score));
	}

	/// <summary>
	/// Sends the score it is given rather than reading comp_score itself, so callers pass the value
	/// to store.
	/// </summary>
	IEnumerator set_comp_score(int score)
	{

			string url = _vs_comp_get_set;
			JSONObject json_body = new JSONObject ();
			json_body.AddField ("unique", Game_Manager.unique_no);
			json_body.AddField ("score", score);

			byte[] pData = Encoding.ASCII.GetBytes(json_body.ToString());

			WWW request= new WWW(url,pData);
			yield return request;
			if (request.error == null) {
				var json=SimpleJSON.JSON.Parse(request.text);
				if (json["status"].AsInt==1)
				{
				}
			}
	}

	public void update_mul(int score)
	{
			StartCoroutine(update_mul_score(score));
	}

	/// <summary>
	/// Posts a multiplayer score to _vsmulti_link, as update_comp_score does for _vscomputer_link;
	/// a network error ends the coroutine at once, and neither reports back to its caller.
	/// </summary>
	IEnumerator update_mul_score(int score)
	{
			string url = _vsmulti_link;
			JSONObject json_body = new JSONObject ();
			json_body.AddField ("unique", Game_Manager.unique_no);
			json_body.AddField ("score", score);

			byte[] pData = Encoding.ASCII.GetBytes(json_body.ToString());

			WWW request= new WWW(url,pData);
			yield return request;
			if (request.error != null) yield break;
			var json=SimpleJSON.JSON.Parse(request.text);
			if (json["status"].AsInt==1){
			}
	}

	public void update_comp(int score)
	{
			StartCoroutine(update_comp_score(score));
	}
	
	IEnumerator update_comp_score(int score)
	{
			string url = _vscomputer_link;
			JSONObject json_body = new JSONObject ();
			json_body.AddField ("unique", Game_Manager.unique_no);
			json_body.AddField ("score", score);

			byte[] pData = Encoding.ASCII.GetBytes(json_body.ToString());

			WWW request= new WWW(url,pData);
			yield return request;
			if (request.error != null) yield break;
			var json=SimpleJSON.JSON.Parse(request.text);
			if (json["status"].AsInt==1){
			}
	}

	public void add_user_only()
	{
		StartCoroutine(add_player_only());
	}
	
	/// <summary>
	/// Registers unique_no with the current name as add_player does, but lowers the loading panel
	/// only on a network error; ads_set_for_play calls add_user, not this.
	/// </summary>
	IEnumerator add_player_only()
	{
			string url = _add_user_link;
			JSONObject json_body = new JSONObject ();
			json_body.AddField ("unique", Game_Manager.unique_no);
			json_body.AddField ("name",Game_Manager.my_name);

			byte[] pData = Encoding.UTF8.GetBytes(json_body.ToString());

			WWW request= new WWW(url,pData);
			yield return request;
			if (request.error != null) {
				Main_menu.instance.loading_pnael_down();
				yield break;
			}
			var json=SimpleJSON.JSON.Parse(request.text);
			if (json["status"].AsInt==1){
			}
	}

	public void add_user()
	{
			StartCoroutine(add_player());
	}

	/// <summary>
	/// Last step of the chain begun by ads_settings_for_play: the loading panel is lowered on a
	/// network error or a status other than 1, and left as it is when status is 1.
	/// </summary>
	IEnumerator add_player()
	{
			string url = _add_user_link;
			JSONObject json_body = new JSONObject ();
			json_body.AddField ("unique", Game_Manager.unique_no);
			json_body.AddField ("name",Game_Manager.my_name);

			byte[] pData = Encoding.UTF8.GetBytes(json_body.ToString());

			WWW request= new WWW(url,pData);
			yield return request;
			if (request.error != null) {
				Main_menu.instance.loading_pnael_down();
				yield break;
			}
			var json=SimpleJSON.JSON.Parse(request.text);
			if (json["status"].AsInt==1){
			}
			else{
					Main_menu.instance.loading_pnael_down();
			}
	}

	public void get_leader()
	{
			StartCoroutine(get_leaderboard());
	}

	IEnumerator get_leaderboard()
	{
			string url = _leaderboard_link;
			JSONObject json_body = new JSONObject ();
			json_body.AddField ("unique", Game_Manager.unique_no);

			byte[] pData = Encoding.ASCII.GetBytes(json_body.ToString());

			WWW request= new WWW(url,pData);
			yield return request;
			// On a network error the lists keep their rows; else all four are cleared here, as
			// www_settings.on_ok clears them.
			if (request.error != null) yield break;
			Game_Manager.list_comp_name.Clear();
			Game_Manager.list_comp_score.Clear();
			Game_Manager.list_multi_name.Clear();
			Game_Manager.list_multi_score.Clear();

			var json=SimpleJSON.JSON.Parse(request.text);
			if (json["status"].AsInt==1){
				
				JSONClass msg= json["msg"].AsObject;
				
				JSONArray all_vs_computer = msg["allvscomputer"].AsArray;
				JSONArray my_rank_vs_computer = msg["myrankvscomputer"].AsArray;
				
				foreach (JSONNode row in all_vs_computer) { 
					Game_Manager.list_comp_name.Add(row["name"].Value); // all player list in leaderboard
					Game_Manager.list_comp_score.Add(row["vscomputer"].Value);
				}
				
				// Each own-rank row appends the player's name to list_comp_name but no score to
				// list_comp_score, putting rank and score into their own fields; with 10 rows and
				// one own row the name list holds 11 entries and the score list 10.
				foreach (JSONNode my_row in my_rank_vs_computer) {	// my rank in vs computer
					
					Game_Manager.list_comp_name.Add(my_row["name"].Value);
					Game_Manager.my_rank_vscomputer= my_row["rank"].Value;
					Game_Manager.my_score_vscomputer=my_row["vscomputer"].Value;
				}
				
				JSONArray all_vs_multi = msg["allvsmulti"].AsArray;
				JSONArray my_rank_vs_multi = msg["myrankvsmulti"].AsArray;
				foreach (JSONNode row in all_vs_multi) {
					Game_Manager.list_multi_name.Add(row["name"].Value); // all player list in leaderboard
					Game_Manager.list_multi_score.Add(row["vsmulti"].Value);
				}
				// Same pattern for multiplayer: the own-rank name goes onto list_multi_name only.
				foreach (JSONNode my_row in my_rank_vs_multi) {
					
					Game_Manager.list_multi_name.Add(my_row["name"].Value);
					Game_Manager.my_rank_vsmulti= my_row["rank"].Value;
					Game_Manager.my_score_vsmulti=my_row["vsmulti"].Value;
				}
					
				// The flag is cleared before loading, so a later refresh updates the lists without
				// loading the leaderboard scene again; with the flag false only the data changes.
				if (Game_Manager.instance.show_leaderboard)
				{
					Game_Manager.instance.show_leaderboard=false;
					SceneManager.LoadScene("leaderboard");
				}
			}
	}

	// Update is called once per frame
	void Update () {
	}


}
