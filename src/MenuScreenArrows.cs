/*
 * Clickable arrow that steps the linked MenuScreen forward on mouse down when isNext is set, and
 * back otherwise.
 */
using UnityEngine;

public class MenuScreenArrows : MonoBehaviour
{
    public MenuScreen mScreen;
    public bool isNext;
    void OnMouseDown()
    {
        if (isNext)
        {
            mScreen.ChangeActiveMenuItem(1);
        }
        else
        {
            mScreen.ChangeActiveMenuItem(-1);
        }
    }
}
