/*
 * Drives the turn indicator for a board border sprite. Start records which dice colour appears
 * last in BoardController.master_dice. Update runs every frame until i_won is set. In mode 1 it
 * switches on the arrow animation matching this border while its SpriteRenderer is enabled. In
 * mode 2 it shows PlayerBorder or CompBorder according to BoardController.turn. Once i_won is
 * true, mode 2 hides both borders and mode 1 leaves everything as it was.
 */
using UnityEngine;

public class border_shine : MonoBehaviour
{
    public bool increasing =false;
    public bool decresing = false;
    /// <summary>
    /// Only cleared in this class. Once something sets it true, Update stops driving the arrows
    /// and, in mode 2, hides both borders.
    /// </summary>
    public bool i_won = false;
    

    bool isYellowArrowActive;
    bool isBlueArrowActive;
    bool isGreenArrowActive;
    bool isRedArrowActive;



    // Start is called before the first frame update
    void Start()
    {
        i_won = false;
        // Each matching dice name overwrites all four flags, so after the loop only the colour of
        // the last recognised dice in the list is true. Names not in the switch leave the flags
        // unchanged.
        for (int i = 0; i < BoardController.instance.master_dice.Count; i++)
        {
            switch (BoardController.instance.master_dice[i].name)
            {
                case "yellow_dice":
                    Debug.Log("Yellow Dice Active " + BoardController.instance.master_dice[i].activeSelf);
                    isYellowArrowActive = true;
                    isBlueArrowActive = false;
                    isGreenArrowActive = false;
                    isRedArrowActive = false;
                    break;
                case "blue_dice":
                    Debug.Log("Blue Dice Active " + BoardController.instance.master_dice[i].activeSelf);
                     isYellowArrowActive = false;
                    isBlueArrowActive = true;
                    isGreenArrowActive = false;
                    isRedArrowActive = false;
                    break;
                case "red_dice":
                    Debug.Log("Red Dice Active " + BoardController.instance.master_dice[i].activeSelf);
                     isYellowArrowActive = false;
                    isBlueArrowActive = false;
                    isGreenArrowActive = false;
                    isRedArrowActive = true;
                    break;
                case "green_dice":
                    Debug.Log("Green Dice Active " + BoardController.instance.master_dice[i].activeSelf);
                     isYellowArrowActive = false;
                    isBlueArrowActive = false;
                    isGreenArrowActive = true;
                     isRedArrowActive = false;
                    break;
            }
        }
      
    }

    // Update is called once per frame
    void Update()
    {


        if (!i_won)
        {
           


            Debug.Log(">>>>>> " + GetComponent<SpriteRenderer>().name + " :: " + GetComponent<SpriteRenderer>().enabled);

            // Several border objects each run this code. The one whose sprite is enabled turns on
            // its own arrow and turns off the other three. If two borders were enabled at once,
            // whichever updated last in the frame would decide the result.
            if (BoardController.instance.mode == 1)
            {
                Debug.Log(" Local Player ");

                // A component's name is its GameObject's name, so these checks match the border
                // object itself, for example boder_yellow.
                if (GetComponent<SpriteRenderer>().name == "boder_yellow" && GetComponent<SpriteRenderer>().enabled == true)
                {
                    BoardController.instance.YellowArrowAnim.SetActive(true);
                    BoardController.instance.RedArrowAnim.SetActive(false);
                    BoardController.instance.GreenArrowAnim.SetActive(false);
                    BoardController.instance.BlueArrowAnim.SetActive(false);
                   
                    Debug.Log("Start Yellow Arrow");
                }
                else if (GetComponent<SpriteRenderer>().name == "boder_green" && GetComponent<SpriteRenderer>().enabled == true)
                {
                    BoardController.instance.YellowArrowAnim.SetActive(false);
                    BoardController.instance.RedArrowAnim.SetActive(false);
                    BoardController.instance.GreenArrowAnim.SetActive(true);
                    BoardController.instance.BlueArrowAnim.SetActive(false);
                   

                    Debug.Log("Start Green Arrow");
                }
                else if (GetComponent<SpriteRenderer>().name == "boder_blue" && GetComponent<SpriteRenderer>().enabled == true)
                {
                   

                    BoardController.instance.YellowArrowAnim.SetActive(false);
                    BoardController.instance.RedArrowAnim.SetActive(false);
                    BoardController.instance.GreenArrowAnim.SetActive(false);
                    BoardController.instance.BlueArrowAnim.SetActive(true);
                    
                    

                    Debug.Log("Start Blue Arrow");
                }
                else if (GetComponent<SpriteRenderer>().name == "boder_red" && GetComponent<SpriteRenderer>().enabled == true)
                {

                    BoardController.instance.YellowArrowAnim.SetActive(false);
                    BoardController.instance.RedArrowAnim.SetActive(true);
                    BoardController.instance.GreenArrowAnim.SetActive(false);
                    BoardController.instance.BlueArrowAnim.SetActive(false);

                   

                    Debug.Log("Start Red Arrow");
                }
            }

            else if (BoardController.instance.mode == 2)
            {

                Debug.Log(" Vs Computer " + BoardController.instance.turn);

                
              

                // Turn 0 shows PlayerBorder and turn 1 shows CompBorder. Any other turn value
                // leaves both borders as they are.
                if (BoardController.instance.turn==0)
                {
                   
                    BoardController.instance.PlayerBorder.SetActive(true);
                    BoardController.instance.CompBorder.SetActive(false);

                   
                    Debug.Log("Start Yellow Arrow");
                }
                else if (BoardController.instance.turn==1)
                {
                    
                    BoardController.instance.PlayerBorder.SetActive(false);
                    BoardController.instance.CompBorder.SetActive(true);

                   
                    Debug.Log("Start Red Arrow");
                }
            }
        }

        else
        {
            if (BoardController.instance.mode == 1)
            {
            }

            else if (BoardController.instance.mode == 2)
            {
                // After a win in mode 2, both borders are hidden every frame.
                BoardController.instance.PlayerBorder.SetActive(false);
                BoardController.instance.CompBorder.SetActive(false);

            }
        }
    }
}
