/*
 * Holds one board piece's state for BoardController and turns a tap into a move: Update shows or
 * hides its highlight children every frame from is_eligible, and OnMouseDown hands the piece to
 * BoardController.move_token when it is eligible and, in multiplayer, only when turn equals
 * my_turn.
 */
using UnityEngine;

public class token : MonoBehaviour {

	public int position;
	public bool is_won;
	public bool is_dead;
	public bool is_eligible;
	public bool anim_on;
	public int global_pos;
	public GameObject his_home;
	public string type;
	public int token_ai_pos;
	public int token_id;
	public int adjust_no;
	public bool increasing;
	public bool decresing;

	public static token instance;

	bool isOnceCalled;


	void Awake()
	{
		// Only the first token to wake is kept in instance; later tokens never replace it.
		if (null == instance)
			instance = this;
	}

	// Use this for initialization
	void Start () { 
		
	}
	
	// Update is called once per frame
	void Update () {
		if (is_eligible) {
			transform.GetChild (0).gameObject.SetActive (true);
			transform.GetChild (1).gameObject.SetActive (true); 
			
			transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color (255f, 255f, 255f, 1);
		} else {
			transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 1);
			var val = this.transform.GetComponent<SpriteRenderer> ().color;
			this.transform.GetComponent<SpriteRenderer> ().color = new Color (val.r, val.g, val.b, 1f);
			transform.GetChild (0).gameObject.SetActive (true);
			transform.GetChild (1).gameObject.SetActive (false); 
		}
	}

	void OnMouseDown()
	{
		if (is_eligible) {
				if(Game_Manager.multi){
					if(BoardController.instance.turn==BoardController.instance.my_turn){
						// Clearing is_eligible before the move means a second tap does nothing
						// until something sets the flag again.
						is_eligible=false;
						BoardController.instance.move_token (gameObject);
					}
				}else{
					is_eligible=false;
					BoardController.instance.move_token (gameObject);
				}
		
		}

	}

	

}
