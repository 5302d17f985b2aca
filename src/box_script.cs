/*
 * Holds four public integer fields, all zero by default, and has no behaviour of its own.
 */
using UnityEngine;

public class box_script : MonoBehaviour
{
    public int box_pos =0;
    public int home_pos = 0;
    public int box_ai_pos = 0;
    public int adjust_no = 0;

    
    void Start()
    {
       
    }

   
    void Update()
    {
        
    }
}
