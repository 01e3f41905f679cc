using UnityEngine;

public class BoostManager : MonoBehaviour {

    //all the powerups
    public GameObject[] boostNodes;

    //the ratio for the summon
    public float BoostSummonRatio;

    //is another points node summloned
    private bool isNewlyPowerUpSummoned = false;

    void Update() {

        //if the game mode is survival
        if (SelectionDataHolder.mode == SelectionDataHolder.SelectedMode.survival) {

            //if the timer is count down to suitable time. ex: 10sec
            if (Timer.myTimer > 10f) {

                //if the whole seconds are a multiple of the ratio, summon power ups once
                //otherwise allow the next summon
                if (((int)Timer.myTimer) % BoostSummonRatio == 0f) {

                    // The flag lets only one summon happen for each matching second, even though
                    // the check runs every frame.
                    if (!isNewlyPowerUpSummoned) {
                        SummonPowerUp();
                        isNewlyPowerUpSummoned = true;
                    }

                }
                else {
                    isNewlyPowerUpSummoned = false;
                }

            }
            else {
                isNewlyPowerUpSummoned = false;
            }


        }

    }

    //make active some random power up node
    private void SummonPowerUp() {

        // Picks two nodes at random with repeats allowed, so the same node can be picked twice or
        // may already be active. An empty array throws here.
        for (int i = 0; i < 2; i++) {

            boostNodes[RandomInt()].SetActive(true);

        }
    }

    public void UnsummonPowerUp(GameObject gmo) {
        gmo.SetActive(false);
    }

    private int RandomInt() {
        // The upper bound of the int Range is exclusive, so every index is valid.
        return Random.Range(0, boostNodes.Length);
    }

}
