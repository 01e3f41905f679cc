using UnityEngine;

/// <summary>
/// Puts the cars of the current level on the track before the other race scripts wake up.
/// </summary>
public class GeneralInitializer : MonoBehaviour
{
    public static GameObject activePlayer;

    // Indexed by SelectionDataHolder.Car.
    public GameObject[] playerCars;
    public GameObject[] aiCars;
    public GameObject targetDummy;
    public TrackVariationsManager trVarMan;

    void Awake()
    {
        LevelManager lMan = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        int car = (int)lMan.TempPlayList[LevelManager.CurrentLevelofGame].selectedCar;
        // Start nodes follow the same direction rule as the waypoints.
        Transform[] startNodes = trVarMan.wpRootList[LevelData.Rotation == TrackRotation.clockwise ? 0 : 1].startNodes;

        activePlayer = Spawn(playerCars[car], startNodes[0], "Player");

        // CarMain finds the camera target by this clone's name; it starts on the player.
        Instantiate(targetDummy, startNodes[0].position, startNodes[0].rotation);

        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.vs_AI)
        {
            for (int i = 1; i < 4; i++)
            {
                // GameManager enables the AI at the start.
                Spawn(aiCars[car], startNodes[i], "Enemy").GetComponent<AICarController>().enabled = false;
            }
        }
    }

    GameObject Spawn(GameObject prefab, Transform node, string tag)
    {
        GameObject car = (GameObject)Instantiate(prefab, node.position, node.rotation);
        car.tag = tag;
        return car;
    }
}
