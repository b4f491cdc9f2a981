/*
 * Entry-scene controller. On Start, unless Hack is set, it loads Level1 or Level2, depending on
 * whether the SC001_COMPLETE achievement is done. The Grant methods go through MainSceneHandler:
 * they mark achievements done or add the six mail packages to persistent state. Reset wipes all
 * PlayerPrefs. Calling GrantMaintenance before ResumeGame makes it pick Level2.
 */
using UnityEngine;

public class Sc000MainBehaviour : MonoBehaviour
{
    /// <summary>
    /// When true, Start skips ResumeGame and the scene stays loaded.
    /// </summary>
    public bool Hack = false;
    public string Level1 = "scene001";
    public string Level2 = "scene004";


    public void Reset() {
        // Save after DeleteAll writes the cleared prefs to disk straight away instead of leaving
        // that to a later save.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }


    public void ResumeGame() {
        string nextLevel = null;
        // SC001_COMPLETE (also granted by GrantMaintenance) decides whether to resume at Level2
        // instead of Level1.
        if (MainSceneHandler.Instance.AchievementIsDone((int)BabelConsts.ACHIEVEMENTS.SC001_COMPLETE)) {
            nextLevel = this.Level2;
        } else {
            nextLevel = this.Level1;
        }
        Application.LoadLevel(nextLevel);
    }


    public void GrantScanner() {
        MainSceneHandler.Instance.AchievementSetDone(9);
    }

    public void GrantMaintenance() {
        MainSceneHandler.Instance.AchievementSetDone((int)BabelConsts.ACHIEVEMENTS.SC001_COMPLETE);
    }

    public void GrantBoxes() {
        BabelConsts.ITEM[] boxes = {
                BabelConsts.ITEM.MAIL_PACKAGE_1,
                BabelConsts.ITEM.MAIL_PACKAGE_2,
                BabelConsts.ITEM.MAIL_PACKAGE_3,
                BabelConsts.ITEM.MAIL_PACKAGE_4,
                BabelConsts.ITEM.MAIL_PACKAGE_5,
                BabelConsts.ITEM.MAIL_PACKAGE_6,
            };
        // Each package is added separately through Persistent.Add.
        foreach (BabelConsts.ITEM box in boxes) {
            MainSceneHandler.Instance.Persistent.Add(box);
        }
    }

    // Unity

    void Start()
    {
        // Hack is read only here, so changing it after Start has no effect.
        if (!this.Hack) {
            this.ResumeGame();
        }
    }
}
