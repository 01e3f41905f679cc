/*
 * Grants timed nitrous boosts: each use spends one charge, applies CarMain's boost once, and
 * blocks further use for 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class BoostControl : MonoBehaviour {

    CarMain cMain;
    bool isNosOn;
    public int nosCount = 1;
	// Use this for initialization
	void Start () {
        cMain = this.gameObject.GetComponent<CarMain>();
	}

    public void UseNosBoost()
    {
        if (nosCount > 0 && !isNosOn)
        {
            StartCoroutine(Boost(1.5f));
            isNosOn = true;
            nosCount--;
        }
    }

    IEnumerator Boost(float sec)
    {
        cMain.UseNos();
        yield return new WaitForSeconds(sec);
        isNosOn = false;
    }
}
