/*
 * Shows a supplied description string in its Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuitActiveTip : MonoBehaviour
{
    public Text info;
    public void initInfo(string desc)
    {
        info.text = desc;
    }
}
