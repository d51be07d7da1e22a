/*
 * Starts the level chosen in LevelStatic.level by activating the matching MainLevel object and one
 * backdrop: day for levels 1 and 4, evening for 2 and 5, night for 3 and 6. Any other level number
 * activates nothing.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public MainLevel lev1, lev2, lev3, lev4, lev5, lev6;

    public GameObject backDay, backEvening, backNight;

    private void Awake()
    {

        switch (LevelStatic.level)
        {
            case 1:
                // The stage is assigned before activation, so MainLevel.Start sees it when it
                // calls RestartStage.
                lev1.stage = LevelStatic.stage;
                lev1.gameObject.SetActive(true);
                backDay.SetActive(true);
                break;
            case 2:
                lev2.stage = LevelStatic.stage;
                lev2.gameObject.SetActive(true);
                backEvening.SetActive(true);
                break;
            case 3:
                lev3.stage = LevelStatic.stage;
                lev3.gameObject.SetActive(true);
                backNight.SetActive(true);
                break;
            case 4:
                lev4.stage = LevelStatic.stage;
                lev4.gameObject.SetActive(true);
                backDay.SetActive(true);
                break;
            case 5:
                lev5.stage = LevelStatic.stage;
                lev5.gameObject.SetActive(true);
                backEvening.SetActive(true);
                break;
            case 6:
                lev6.stage = LevelStatic.stage;
                lev6.gameObject.SetActive(true);
                backNight.SetActive(true);
                break;

        }
    }
}
