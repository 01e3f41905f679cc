/*
 * Track pickup that turns to match the camera each frame and, when a car touches it, applies its
 * effect and hands itself back to BoostManager. Only the nitrous type changes the car itself. The
 * other types change values on SE_RankingManager, which Start looks up only in survival mode;
 * RankingScript is looked up otherwise.
 */
using UnityEngine;

public class PowerUps : MonoBehaviour
{
    /// <summary>
    /// Chooses the pickup's effect in OnTriggerEnter.
    /// </summary>
    public enum powerUpType
    {
        tireBooster,
        nosBooster,
        lossTire,
        bulletTime
    }

    public GameObject mainCam;
    RankingScript RScript;
    SE_RankingManager R2Script;
    BoostControl bControl;
    BoostManager bManager;
    public powerUpType boosterType;
    Transform boosterTransform;

    void Start()
    {
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival)
        {
            R2Script = GameObject.Find("SE_RankingManager").GetComponent<SE_RankingManager>();
        }
        else
        {
            RScript = GameObject.Find("RankingManager").GetComponent<RankingScript>();
        }
        // Needs an object tagged "Camera"; Update copies its rotation every frame.
        mainCam = GameObject.FindGameObjectWithTag("Camera");
        bManager = GameObject.Find("BoostManager").GetComponent<BoostManager>();
        boosterTransform = this.transform;
    }

    void Update()
    {
        // Copying the camera's rotation keeps the pickup facing the same way as the view.
        boosterTransform.rotation = mainCam.transform.rotation;
    }

    void OnTriggerEnter(Collider col)
    {
        // Only colliders under a parent tagged Enemy or Player trigger the pickup.
        if (col.gameObject.transform.parent.tag == "Enemy" || col.gameObject.transform.parent.tag == "Player")
        {
            if (boosterType == powerUpType.nosBooster)
            {
                bControl = col.gameObject.transform.parent.GetComponent<BoostControl>();
                bControl.nosCount++;
                bManager.UnsummonPowerUp(this.gameObject);
            }
            else if (boosterType == powerUpType.tireBooster)
            {
                // Tire pickups add 15 wheel HP, lossTire removes 10, and bulletTime adds one
                // bullet.
                R2Script.wheelHp += 15;
                bManager.UnsummonPowerUp(this.gameObject);
            }
            else if (boosterType == powerUpType.lossTire)
            {
                R2Script.wheelHp -= 10;
                bManager.UnsummonPowerUp(this.gameObject);
            }
            else if (boosterType == powerUpType.bulletTime)
            {
                R2Script.bulletCount++;
                bManager.UnsummonPowerUp(this.gameObject);
            }
        }

    }
}
