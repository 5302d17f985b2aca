/*
 * Bobs this UI element's anchored y position between 60 and 80, one unit per frame, using the two
 * flags as a direction that flips at each bound.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{
    public bool increasing;
    public bool decresing;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moving down continues only while y is above 60; at 60 or below the else sets rising, so
        // the second block moves it up in that same frame (60 becomes 61).
        if (decresing == true && GetComponent<RectTransform>().anchoredPosition.y > 60)
        {
            increasing = false;
            decresing = true;
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x,
                GetComponent<RectTransform>().anchoredPosition.y - 1);
        }
        else
        {
            increasing = true;
            decresing = false;
        }
        if (increasing == true && GetComponent<RectTransform>().anchoredPosition.y < 80)
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x,
                GetComponent<RectTransform>().anchoredPosition.y + 1);
            increasing = true;
            decresing = false;
        }
        else
        {
            increasing = false;
            decresing = true;
        }
    }
}
