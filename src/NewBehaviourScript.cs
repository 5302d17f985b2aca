using UnityEngine;

/// <summary>
/// On the main camera; levels it before a token moves.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
    public void stable()
    {
        transform.eulerAngles = Vector3.zero;
    }
}
