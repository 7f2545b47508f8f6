/*
 * Spawns enemy waves at a build point. While no object tagged Enemy exists, a timer runs. Before
 * the first wave, that timer drives a countdown of tip objects and sounds while the UI buttons are
 * locked, and building is enabled after waitTime seconds. Each wave spawns up to Enum enemies
 * spaced by time seconds and raises the stage counter on its first spawn. Each spawn is a mini
 * boss, a boss or a regular tier, chosen from the level read from gameUIControl every frame. When
 * the count is reached, building stops and the timer restarts, waiting for the field to clear.
 */
using TMPro;
using UnityEngine;

public class buildEnemyControl : MonoBehaviour
{
    public GameObject[] enemyList_lv1;
    public GameObject[] enemyList_lv2;
    public GameObject[] enemyList_lv3;
    public GameObject[] enemyList_lv4;
    public GameObject[] enemyMiniBossList;
    public GameObject[] enemyBossList;
    int level = 1;
    /// <summary>
    /// level_old holds the last level that produced a mini boss or boss, so each listed level
    /// triggers one at most once.
    /// </summary>
    int level_old = 1;
    public GameObject buildPoint;

    /// <summary>
    /// Picked on a wave's first regular spawn and reused after, so the regular enemies of one wave
    /// share one prefab.
    /// </summary>
    int index = 0;
    public float time;
    float time_;
    public float Enum;
    float Enum_;

    /// <summary>
    /// Just above 5, so building starts only after the countdown has shown its last tip (4 to 5
    /// seconds) and hidden all tips at 5.
    /// </summary>
    float waitTime = 5.1f;
    float waitTime_ = 0;
    bool firstTime = true;

    //UI
    public GameObject guanka_text_;
    public GameObject guanka_text_tip_;
    private TextMeshProUGUI guanka_text;
    private TextMeshProUGUI guanka_text_tip;
    int guanka = 0;

    /// <summary>
    /// These make each countdown sound play once; they are never reset, and the countdown only runs
    /// while firstTime is true.
    /// </summary>
    bool s1;
    bool s2;
    bool s3;
    bool s4;


    public GameObject[] doenTip;
    bool canBuild = false;
    private void Start()
    {
        // -1 matches no index, so every tip is hidden.
        def_changeDown(-1);
        guanka_text = guanka_text_.GetComponent<TextMeshProUGUI>();
        guanka_text.text = guanka.ToString("0");
        guanka_text_tip = guanka_text_tip_.GetComponent<TextMeshProUGUI>();
        guanka_text_tip.text = "共坚持了 " + guanka.ToString("0") + " 关";
    }
    // Update is called once per frame
    void Update()
    {
        level = gameUIControl.Instance.def_getlv();

        // waitTime_ only grows while the field is empty, so any enemy left alive holds the next
        // wave back.
        if (GameObject.FindWithTag("Enemy") == null)
        {
            waitTime_ += Time.deltaTime;
            if (firstTime)
            {
                gameUIControl.Instance.def_set_canclick_btn(false);

                // Thresholds are checked from highest down: at waitTime_ = 2.5 the 2-second branch
                // shows tip 1 and plays its tick once.
                if (waitTime_ >= 5) def_changeDown(-1);
                else if (waitTime_ >= 4)
                {
                    if (!s4)
                    {
                        s4 = true;
                        AudioManager.Instance.PlaySound("time_load_end");
                    }
                    def_changeDown(3);
                }
                else if (waitTime_ >= 3)
                {
                    if (!s3)
                    {
                        s3 = true;
                        AudioManager.Instance.PlaySound("time_load_321");
                    }
                    def_changeDown(2);
                }
                else if (waitTime_ >= 2)
                {
                    if (!s2)
                    {
                        s2 = true;
                        AudioManager.Instance.PlaySound("time_load_321");
                    }
                    def_changeDown(1);
                }
                else if (waitTime_ >= 1)
                {
                    if (!s1)
                    {
                        s1 = true;
                        AudioManager.Instance.PlaySound("time_load_321");
                    }
                    def_changeDown(0);
                }
                else
                    def_changeDown(-1);
            }

            // Once canBuild is set, the wave counters below are not reset again until the wave
            // finishes and clears it.
            if (!canBuild && waitTime_ > waitTime)
            {
                if (firstTime)
                {
                    firstTime = false;
                    // Buttons stay disabled through the first countdown and are enabled once, when
                    // the first wave begins.
                    gameUIControl.Instance.def_set_canclick_btn(true);
                }
                canBuild = true;
                Enum_ = 0;
                index = 0;

                Debug.Log("开始小怪创建...");
            }
        }
        // time_ keeps growing between waves, so a wave's first spawn can come on the same frame
        // building is enabled.
        time_ += Time.deltaTime;

        if (canBuild && time_ > time && Enum_ <= Enum)
        {
            time_ = 0;
            GameObject enemyObj;

            // Enum_ is 0 only on a wave's first spawn, so the sound and stage counter update once
            // per wave.
            if (Enum_ == 0)
            {
                // Integer Random.Range excludes 4, so both 2 and 3 reach the default sound, making
                // it twice as likely as each of the others.
                int num = Random.Range(0, 4);
                switch (num)
                {
                    case 0:
                        AudioManager.Instance.PlaySound("et_sd_garcher_dmg_01");
                        break;
                    case 1:
                        AudioManager.Instance.PlaySound("et_sd_garcher_dmg_02");
                        break;
                    default:
                        AudioManager.Instance.PlaySound("et_sd_garcher_dmg_03");
                        break;
                }

                guanka++;
                guanka_text.text = guanka.ToString("0");
                guanka_text_tip.text = "共坚持了 " + guanka.ToString("0") + " 关";
            }

            //小BOSS
            if(level_old < level)
                if(level == 6 || level == 15 || level == 25 || level == 30 || level == 40 || level == 50 || level == 55)
                {
                    // A mini boss counts as two spawns toward Enum, and the return skips the
                    // regular spawn on this tick.
                    Enum_ += 2;
                    level_old = level;

                    index = Random.Range(0, enemyMiniBossList.Length);
                    enemyObj = enemyMiniBossList[index];
                    GameObject.Instantiate(enemyObj, buildPoint.transform.position, Quaternion.identity);

                    // Enum_ can jump past Enum here, so the check uses >=.
                    if (Enum_ >= Enum)
                    {
                        canBuild = false;
                        waitTime_ = 0;
                        Debug.Log("完成小BOSS创建...");
                    }
                    return;
                }
            //Boss
            if (level_old < level)
                if(level == 12 || level == 20 || level == 28 || level == 36 || level == 44 || level == 52 || level == 60)
                {
                    // Pushing Enum_ far past Enum means nothing more spawns in this wave; the next
                    // wave resets it to 0.
                    Enum_ = 9999;
                    level_old = level;

                    index = Random.Range(0, enemyBossList.Length);
                    enemyObj = enemyBossList[index];
                    GameObject.Instantiate(enemyObj, buildPoint.transform.position, Quaternion.identity);

                    canBuild = false;
                    waitTime_ = 0;
                    Debug.Log("完成BOSS创建...");
                    return;
                }

            // Tiers by level: 50 and up lv4, 30 to 49 lv3, 15 to 29 lv2, below 15 lv1; for
            // example, level 32 draws from enemyList_lv3.
            if(level >= 50)
            {
                if (Enum_ == 0)
                    index = Random.Range(0, enemyList_lv4.Length);

                enemyObj = enemyList_lv4[index];
            }
            else if (level >= 30)
            {
                if (Enum_ == 0)
                    index = Random.Range(0, enemyList_lv3.Length);

                enemyObj = enemyList_lv3[index];
            }
            else if (level >= 15)
            {
                if (Enum_ == 0)
                    index = Random.Range(0, enemyList_lv2.Length);

                enemyObj = enemyList_lv2[index];
            }
            else
            {
                if (Enum_ == 0)
                    index = Random.Range(0, enemyList_lv1.Length);

                enemyObj = enemyList_lv1[index];
            }

            // Incremented before the check, so with Enum = 3 the wave ends right after its third
            // regular spawn.
            Enum_++;

            GameObject.Instantiate(enemyObj, buildPoint.transform.position, Quaternion.identity);
            if (Enum_ >= Enum)
            {
                canBuild = false;
                waitTime_ = 0;
                Debug.Log("完成小怪创建...");
            }
        }
    }

    /// <summary>
    /// Hides tips in order and shows the one at num, returning there; tips after num keep their
    /// state, and a num outside the array hides them all.
    /// </summary>
    void def_changeDown(int num)
    {
        for(int i = 0; i < doenTip.Length; i++)
        {
            doenTip[i].SetActive(false);
            if (i == num)
            {
                doenTip[i].SetActive(true);
                return;
            }
        }
    }
}
