using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {


    void OnEnable()
    {
        AdsNetwork.IncentiveAdReward += LevelUnlockReward;

        transform.GetChild(2).GetComponent<Button>().interactable = true;
        // Preselect the highest unlocked level, or 1 when nothing is saved, and mark only its
        // button.
        PlayerPrefs.SetInt("levelno", PlayerPrefs.GetInt("totallevels", 1));

        for (int i = 0; i < 10; i++)
        {
            transform.GetChild(1).GetChild(i).GetChild(1).gameObject.SetActive(false);
        }
        transform.GetChild(1).GetChild(PlayerPrefs.GetInt("levelno", 1) - 1).GetChild(1).gameObject.SetActive(true);
    }

    void OnDisable()
    {
        AdsNetwork.IncentiveAdReward -= LevelUnlockReward;
    }

    public void UnlockLevel()
    {
        AdsNetwork.ShowIncentiveAd("chartboost");
    }

    void LevelUnlockReward()
    {
        // Each rewarded ad unlocks one more level, capped at ten; for example 3 becomes 4, and 10
        // stays 10. Nothing saved counts as level 1 unlocked, as in OnEnable.
        if (PlayerPrefs.GetInt("totallevels", 1) < 10)
            PlayerPrefs.SetInt("totallevels", PlayerPrefs.GetInt("totallevels", 1) + 1);
    }
}
