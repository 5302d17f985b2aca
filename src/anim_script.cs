using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class anim_script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Freezes the dice animation on its current frame, then lets the board carry out the roll.
    /// </summary>
    void stop() {
        GetComponent <Animator>().enabled = false;
        BoardController.instance.rollDie2();
    }
}
