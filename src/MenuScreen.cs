/*
 * Mode selection screen that shows one image for each mode and language. The arrows cycle through
 * modes, and each change writes SelectionDataHolder.mode, rebuilds the temporary level data,
 * refreshes the garage cars and saves the last played mode.
 */
using UnityEngine;

public class MenuScreen : MonoBehaviour
{
    public SaveLoadManager slMan;
    public ChangeGarageCars cGCars;
    public Texture2D[] menuScreenImages;
    public int activeMenuNo;

    void Start()
    {
        slMan = GameObject.Find("LevelManager").GetComponent<SaveLoadManager>();
        activeMenuNo = (int)SelectionDataHolder.mode;        
        slMan.CreateTempLevelData();
        // The image index is mode plus language times 4, so each language has four images; for
        // example, mode 2 with language 1 shows image 6.
        renderer.material.mainTexture = menuScreenImages[activeMenuNo + (int)SelectionDataHolder.language * 4];
    }
    public void ChangeActiveMenuItem(int change)
    {

        if (change < 0)
        {
            MenuPrevious();
        }
        else
        {
            MenuNext();
        }
    }

    void MenuNext()
    {
        // Wraps over Length / 2 entries. With 8 images, modes 0 to 3 are reachable and Next from 3
        // goes back to 0.
        if (activeMenuNo + 1 < menuScreenImages.Length / 2)
        {
            activeMenuNo += 1;
        }
        else
        {
            activeMenuNo = 0;
        }
        SetGameType();

        renderer.material.mainTexture = menuScreenImages[activeMenuNo + (int)SelectionDataHolder.language * 4];
    }

    void MenuPrevious()
    {
        if (activeMenuNo > 0)
        {
            activeMenuNo -= 1;
        }
        else
        {
            activeMenuNo = (menuScreenImages.Length / 2) - 1;
        }

        SetGameType();
        renderer.material.mainTexture = menuScreenImages[activeMenuNo + (int)SelectionDataHolder.language * 4];
    }

    void SetGameType()
    {
        // The menu index is cast directly to the mode enum, so the image order must follow the
        // enum's values.
        SelectionDataHolder.mode = (SelectionDataHolder.SelectedMode)activeMenuNo;
        slMan.CreateTempLevelData();
        StartCoroutine(cGCars.ActivateGarageCars());
        slMan.ChangeContentForSaveLoad();
        slMan.SaveLastPlayedMode();
    }
}
