using UnityEngine;

public class ThrottleAndSteerControl : MonoBehaviour {
    public BoostControl bControl;
    public CarMain cMain;
    public float steerTemp;

    void Awake()
    {
        cMain = this.gameObject.GetComponent<CarMain>();
        bControl = this.gameObject.GetComponent<BoostControl>();
    }
    void LateUpdate()
    {
        // Automatic throttle: full gas while the race runs, none otherwise. LateUpdate overrides
        // any manual value set this frame.
        if (SelectionDataHolder.throttle == SelectionDataHolder.ThrottleType.auto)
        {
            cMain.throttle = GameManager.isGameOn ? 1f : 0f;
        }
    }

    public void ThrottleControl(float gas)
    {
        cMain.throttle = gas;
    }

    public void PlayerNosUse()
    {
        bControl.UseNosBoost();
    }

    public void SteerControl(float sV)
    {
        cMain.rotation = sV;
        steerTemp = sV;
    }
}
