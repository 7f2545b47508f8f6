/*
 * Runs the in-game HUD and economy: it holds the diamond and point balances, player health, stage
 * level, three building levels and a 44-slot board of spawned characters. UI buttons pick a slot,
 * and then the build, recycle or merge actions read the shared now_index and now_tram that the
 * slot choice stored. Update redraws the hearts and counters each frame, raises the stage level,
 * and opens the game-over or win panel. Other scripts reach it through the static Instance to add
 * points, diamonds or health and to read levels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class gameUIControl : MonoBehaviour
{
    // 目标UI面板
    [SerializeField]
    GameObject dotip;
    [SerializeField]
    GameObject Exittip;
    [SerializeField]
    GameObject GameOvertip;
    [SerializeField]
    GameObject Wintip;
    [SerializeField]
    GameObject toastTip;
    [SerializeField]
    GameObject lv_up_jianzhu_Tip;
    [SerializeField]
    GameObject change_zuanshi_to_jifen_Tip;

    /// <summary>
    /// Diamonds spent per exchange in def_change_JF_ZS, where each exchange adds one point.
    /// </summary>
    [SerializeField]
    int chuangeNeed = 50;
    /// <summary>
    /// Point cost of the pending building upgrade. It starts at 5 for the first label, but every
    /// upgrade button recomputes it from that building's level before the panel opens.
    /// </summary>
    int needLvUp = 5;


    // 三个建筑的等级
    int jianzhu_s = 1;
    int jianzhu_ss = 1;
    int jianzhu_sss = 1;
    /// <summary>
    /// Each public text_*_ object is only a holder; Start caches its TextMeshProUGUI in the
    /// matching field without the trailing underscore.
    /// </summary>
    public GameObject text_jianzhu_s_;
    TextMeshProUGUI text_jianzhu_s;

    public GameObject text_jianzhu_ss_;
    TextMeshProUGUI text_jianzhu_ss;

    public GameObject text_jianzhu_sss_;
    TextMeshProUGUI text_jianzhu_sss;

    public GameObject text_change_zuanshi_to_jifen_;
    TextMeshProUGUI text_change_zuanshi_to_jifen;

    public GameObject text_lv_up_tip_;
    TextMeshProUGUI text_lv_up_tip;

    // 当前要升级的建筑
    int jianzhu_index;



    // 吐丝提示框的
    TextMeshProUGUI toastTip_text;
    /// <summary>
    /// True while a toast is on screen; def_setToast ignores new messages until def_hideToast
    /// clears it.
    /// </summary>
    bool toast = false;




    // 玩家
    // 初始：各点位上的Player是null，不生成预制体
    // 当玩家创建Player时，将预制体放入Player[i]中
    // 当玩家回收Player时，将Player[i]的预制体消失，Player[i] = null
    // 以此判断这个点位上没有角色了
    [SerializeField]
    GameObject[] Player_lv1;    // 等级1
    [SerializeField]
    GameObject[] Player_lv2;    // 等级2
    [SerializeField]
    GameObject[] Player_lv3;    // 等级3
    [SerializeField]
    GameObject[] Players;       // 生成的位置
    // 记录各点位上的角色等级，0是没有角色
    int[] Players_LV = new int[44];
    /// <summary>
    /// Players, Players_LV and PlayerPoints share one 0-based slot index, while the button handlers
    /// pass 1-based numbers 1 to 44.
    /// </summary>
    [SerializeField]
    GameObject[] PlayerPoints;
    /// <summary>
    /// Slot and spawn transform chosen by the last accepted click; the build, recycle and merge
    /// actions all act on this pair.
    /// </summary>
    int now_index;
    Transform now_tram;
    /// <summary>
    /// Effect prefab spawned over each of the two characters consumed by a merge.
    /// </summary>
    public GameObject HechengAnim;



    // 关卡等级
    int level = 1;



    // 获得积分的次数，每满20次，等级加1
    int level_up_need;

    // 玩家血量
    [SerializeField]
    private int PlayerHP;
    /// <summary>
    /// Heart icons, indexed from 0. Heart i is shown while PlayerHP &gt;= i.
    /// </summary>
    public GameObject[] PlayerHeart;

    // 玩家、敌人提示
    public GameObject text_jifen_;
    TextMeshProUGUI text_jifen;
    [SerializeField]
    int num_jifen = 0;

    public GameObject text_zuanshi_;
    public GameObject text_zuanshi_tip_;
    TextMeshProUGUI text_zuanshi;
    TextMeshProUGUI text_zuanshi_tip;
    [SerializeField]
    int num_zuanshi = 150;


    // 创建的建筑需要的钻石数量
    public int build_needNum = 50;


    public GameObject btn_double;
    public Sprite one;
    public Sprite two;
    /// <summary>
    /// Tracks which game speed def_change_one_two last selected; false means normal speed.
    /// </summary>
    bool nowDouble;

    // 暂时取消点击事件
    private bool canclick_btn;

    /// <summary>
    /// Set in Start, so callers must not use it before this object's Start has run.
    /// </summary>
    public static gameUIControl Instance;
    void Start()
    {
        Instance = this;

        // HP is one less than the heart count so that all hearts show at first. With 3 hearts HP
        // is 2, and game over comes when it drops to -1.
        PlayerHP = PlayerHeart.Length - 1;
        text_jifen = text_jifen_.GetComponent<TextMeshProUGUI>();
        text_zuanshi = text_zuanshi_.GetComponent<TextMeshProUGUI>();
        text_zuanshi_tip = text_zuanshi_tip_.GetComponent<TextMeshProUGUI>();
        text_lv_up_tip = text_lv_up_tip_.GetComponent<TextMeshProUGUI>();
        text_change_zuanshi_to_jifen = text_change_zuanshi_to_jifen_.GetComponent<TextMeshProUGUI>();
        // These labels are overwritten by Update on the first frame that is not game over.
        text_jifen.text = "0";
        text_zuanshi.text = "50";
        text_zuanshi_tip.text = "50";
        text_lv_up_tip.text = needLvUp.ToString("0");
        text_change_zuanshi_to_jifen.text = chuangeNeed.ToString("0");


        text_jianzhu_s = text_jianzhu_s_.GetComponent<TextMeshProUGUI>();
        text_jianzhu_ss = text_jianzhu_ss_.GetComponent<TextMeshProUGUI>();
        text_jianzhu_sss = text_jianzhu_sss_.GetComponent<TextMeshProUGUI>();

        text_jianzhu_s.text = jianzhu_s.ToString("0");
        text_jianzhu_ss.text = jianzhu_ss.ToString("0");
        text_jianzhu_sss.text = jianzhu_sss.ToString("0");

        // Each panel starts hidden. The game-over and win hide methods also set timeScale back to
        // 1.
        def_hideDoTip();
        def_hideExitTip();
        def_hideGameOvertipTip();
        def_hideWintipTip();
        def_hide_change_zuanshi_to_jifen();
        toastTip.SetActive(false);
        lv_up_jianzhu_Tip.SetActive(false);

        // The toast text is the child TextMeshProUGUI named "content". If several share that name,
        // the last one found is used.
        TextMeshProUGUI[] allTxt = toastTip.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (TextMeshProUGUI txt in allTxt)
        {
            if (txt.name == "content")
            {
                toastTip_text = txt;
            }
        }
    }

    void Update()
    {
        // Redraw the hearts from PlayerHP every frame. For example, with 3 hearts and HP 1, hearts
        // 0 and 1 are on and heart 2 is off.
        for (int i = 0; i < PlayerHeart.Length; i++)
        {
            if (PlayerHP >= i)
            {
                PlayerHeart[i].SetActive(true);
            }
            else
            {
                PlayerHeart[i].SetActive(false);
            }

        }

        // Once HP is below zero, the game-over panel is reopened every frame and the counter and
        // level updates below are skipped.
        if (PlayerHP < 0)
        {
            def_showGameOvertipTip();
            return;
        }

        text_jifen.text = num_jifen.ToString("0");
        text_zuanshi.text = num_zuanshi.ToString("0");
        text_zuanshi_tip.text = num_zuanshi.ToString("0");   // 闪屏弹窗


        // Integer division yields 1 for counts from 20 to 39. At 20 point awards the stage level
        // rises by one and the counter restarts.
        if (level_up_need / 20 == 1)
        {
            level++;
            level_up_need = 0;

        }

        // Past stage 60 the win panel opens and time stops.
        if (level > 60)
        {
            // 进入胜利UI界面
            def_showWintipTip();

        }

    }

    /// <summary>
    /// 总控制这点的血量
    /// </summary>
    public void def_setHP_jian()
    {
        // Update notices the change on the next frame: the hearts update, and below zero the
        // game-over panel appears.
        PlayerHP -= 1;
    }
    public void def_setHP_jia()
    {
        PlayerHP += 1;
    }

    /// <summary>
    /// 设置是否可以使用点击事件
    /// </summary>
    public void def_set_canclick_btn(bool bl)
    {
        // While false, every slot-selection path returns without opening the action panel.
        canclick_btn = bl;
    }

    /// <summary>
    /// One parameterless handler per board slot, so each UI button can bind without arguments. Each
    /// handler forwards its 1-based slot number.
    /// </summary>
    public void def_btn_01()
    {
        def_showDoTip_btn(1);
    }
    public void def_btn_02()
    {
        def_showDoTip_btn(2);
    }
    public void def_btn_03()
    {
        def_showDoTip_btn(3);
    }
    public void def_btn_04()
    {
        def_showDoTip_btn(4);
    }
    public void def_btn_05()
    {
        def_showDoTip_btn(5);
    }
    public void def_btn_06()
    {
        def_showDoTip_btn(6);
    }
    public void def_btn_07()
    {
        def_showDoTip_btn(7);
    }
    public void def_btn_08()
    {
        def_showDoTip_btn(8);
    }
    public void def_btn_09()
    {
        def_showDoTip_btn(9);
    }
    public void def_btn_10()
    {
        def_showDoTip_btn(10);
    }
    public void def_btn_11()
    {
        def_showDoTip_btn(11);
    }
    public void def_btn_12()
    {
        def_showDoTip_btn(12);
    }
    public void def_btn_13()
    {
        def_showDoTip_btn(13);
    }
    public void def_btn_14()
    {
        def_showDoTip_btn(14);
    }
    public void def_btn_15()
    {
        def_showDoTip_btn(15);
    }
    public void def_btn_16()
    {
        def_showDoTip_btn(16);
    }
    public void def_btn_17()
    {
        def_showDoTip_btn(17);
    }
    public void def_btn_18()
    {
        def_showDoTip_btn(18);
    }
    public void def_btn_19()
    {
        def_showDoTip_btn(19);
    }
    public void def_btn_20()
    {
        def_showDoTip_btn(20);
    }
    public void def_btn_21()
    {
        def_showDoTip_btn(21);
    }
    public void def_btn_22()
    {
        def_showDoTip_btn(22);
    }
    public void def_btn_23()
    {
        def_showDoTip_btn(23);
    }
    public void def_btn_24()
    {
        def_showDoTip_btn(24);
    }
    public void def_btn_25()
    {
        def_showDoTip_btn(25);
    }
    public void def_btn_26()
    {
        def_showDoTip_btn(26);
    }
    public void def_btn_27()
    {
        def_showDoTip_btn(27);
    }
    public void def_btn_28()
    {
        def_showDoTip_btn(28);
    }
    public void def_btn_29()
    {
        def_showDoTip_btn(29);
    }
    public void def_btn_30()
    {
        def_showDoTip_btn(30);
    }
    public void def_btn_31()
    {
        def_showDoTip_btn(31);
    }
    public void def_btn_32()
    {
        def_showDoTip_btn(32);
    }
    public void def_btn_33()
    {
        def_showDoTip_btn(33);
    }
    public void def_btn_34()
    {
        def_showDoTip_btn(34);
    }
    public void def_btn_35()
    {
        def_showDoTip_btn(35);
    }
    public void def_btn_36()
    {
        def_showDoTip_btn(36);
    }
    public void def_btn_37()
    {
        def_showDoTip_btn(37);
    }
    public void def_btn_38()
    {
        def_showDoTip_btn(38);
    }
    public void def_btn_39()
    {
        def_showDoTip_btn(39);
    }
    public void def_btn_40()
    {
        def_showDoTip_btn(40);
    }
    public void def_btn_41()
    {
        def_showDoTip_btn(41);
    }
    public void def_btn_42()
    {
        def_showDoTip_btn(42);
    }
    public void def_btn_43()
    {
        def_showDoTip_btn(43);
    }
    public void def_btn_44()
    {
        def_showDoTip_btn(44);
    }


    /// <summary>
    /// Records the clicked slot and opens the action panel. An empty slot is refused with a toast
    /// when diamonds are below build_needNum. An occupied slot always opens the panel, so recycle
    /// and merge stay reachable without diamonds.
    /// </summary>
    public void def_showDoTip_btn(int index)
    {
        // 判断是否可以使用 点击事件
        if (!canclick_btn)
        {
            return;
        }

        // Convert the 1-based button number to an array index. Button 1 becomes slot 0, and button
        // 44 becomes slot 43.
        now_index = index - 1;
        now_tram = PlayerPoints[now_index].transform;

        Debug.Log("点击位置的Players信息：" + Players[now_index]);
        if (Players[now_index] == null)
        {
            // 判断钻石情况
            if (num_zuanshi < build_needNum)
            {
                def_setToast("钻石不足" + build_needNum.ToString() + ",无法创建", 1.5f);
                return;
            }

        }

        dotip.SetActive(true);
    }

    // 显示创建
    public void def_showDoTip(string obj, Transform tram)
    {
        // 判断是否可以使用 点击事件
        if (!canclick_btn)
        {
            return;
        }



        // Takes the slot number from the third underscore-separated part of the name. A name such
        // as a_b_7 selects slot 6.
        string[] nameArray = obj.Split("_");
        now_index = int.Parse(nameArray[2]) - 1;
        now_tram = tram;

        Debug.Log("点击位置的Players信息：" + Players[now_index]);
        if (Players[now_index] == null)
        {
            // 判断钻石情况
            if (num_zuanshi < build_needNum)
            {
                def_setToast("钻石不足" + build_needNum.ToString() + ",无法创建", 1.5f);
                return;
            }

        }

        dotip.SetActive(true);
    }

    /// <summary>
    /// 选择创建
    /// </summary>
    public void def_buildPlayer()
    {
        // Builds a random level-1 character at the selected point and charges build_needNum
        // diamonds. A filled slot is refused with a toast.
        if (Players[now_index] != null)
        {
            def_setToast("该位置已有角色存在", 1.2f);
            return;
        }

        // Random.Range with int arguments excludes the upper bound, so any entry of Player_lv1 can
        // be picked.
        int randIndex = UnityEngine.Random.Range(0, Player_lv1.Length);
        GameObject gO = Instantiate(Player_lv1[randIndex], now_tram.position, Quaternion.identity);

        Players[now_index] = gO;
        Players_LV[now_index] = 1;

        // 扣费
        num_zuanshi -= build_needNum;

        dotip.SetActive(false);
    }

    /// <summary>
    /// 选择回收，返还一半的钻石
    /// </summary>
    public void def_destroyPlayer()
    {
        // Recycling destroys the character, marks the slot empty with level 0, and refunds half
        // the build cost using integer division, so a cost of 50 refunds 25 diamonds.
        if (Players[now_index] == null)
        {
            def_setToast("该位置没角色，无法回收", 1.2f);

            return;
        }

        Destroy(Players[now_index]);
        Players[now_index] = null;
        Players_LV[now_index] = 0;

        // 退货
        num_zuanshi += build_needNum / 2;

        dotip.SetActive(false);
    }

    // 角色合成
    public void def_hechengPlayer()
    {
        // Three cases: a level-3 slot is full, an empty level-0 slot has nothing to merge, and
        // levels 1 and 2 merge with another character of the same level.
        if (Players[now_index] != null && Players_LV[now_index] == 3)
        {
            def_setToast("该位置角色已满级了", 1.2f);
            dotip.SetActive(false);
            return;
        }
        if (Players[now_index] == null && Players_LV[now_index] == 0)
        {
            def_setToast("请先创建角色再升级", 1.2f);
            dotip.SetActive(false);
            return;
        }
        if (Players[now_index] != null && Players_LV[now_index] < 3)
        {

            // 寻找下标j
            int level_now = Players_LV[now_index];
            int index_other = -1;

            // Scans every other slot for a matching level. The last match wins, so with partners
            // at slots 2 and 9, slot 9 is consumed.
            for (int i = 0; i < Players_LV.Length; i++)
            {
                if (i != now_index && Players_LV[i] == level_now)
                {
                    index_other = i;
                }
            }

            if (index_other == -1)
            {
                def_setToast("缺少同等级的角色", 1.2f);
                dotip.SetActive(false);
                return;
            }

            def_play_player_lv_up_sound();

            // 合成音效和动画
            GameObject tempObj_other = Players[index_other];
            // Plays the effect at the partner, removes the partner and clears its level, then does
            // the same for the selected character.
            Instantiate(HechengAnim, tempObj_other.transform.position, Quaternion.identity);
            Destroy(tempObj_other);
            Players_LV[index_other] = 0;
            GameObject tempObj = Players[now_index];
            Instantiate(HechengAnim, tempObj.transform.position, Quaternion.identity);
            Destroy(tempObj);
            Players[now_index] = null;

            GameObject obj;
            // A level-1 merge yields a random level-2 prefab. The only other level that reaches
            // this point is 2, which yields level 3.
            if (level_now == 1)
            {
                // 生成2级角色
                int randIndex = UnityEngine.Random.Range(0, Player_lv2.Length);
                obj = Instantiate(Player_lv2[randIndex], now_tram.position, Quaternion.identity);
            }
            else
            {
                // 生成3级角色
                int randIndex = UnityEngine.Random.Range(0, Player_lv3.Length);
                obj = Instantiate(Player_lv3[randIndex], now_tram.position, Quaternion.identity);
            }

            Players[now_index] = obj;
            // The slot keeps its old level until here, so adding 1 gives the level that matches
            // the prefab just spawned.
            Players_LV[now_index] += 1;

            // 扣费语句都不需要
            dotip.SetActive(false);
            return;
        }

    }

    // 显示提示框
    public void def_setToast(string tipContent, float toastDesTime)
    {
        // Drops the message rather than queueing it when a toast is already showing.
        if (toast)
        {
            return;
        }


        toast = true;
        toastTip_text.text = tipContent;

        toastTip.SetActive(true);

        // Invoke runs on scaled time, so a 1.2 s toast lasts 0.48 s of real time at 2.5x speed.
        Invoke("def_hideToast", toastDesTime);

    }
    private void def_hideToast()
    {

        toast = false;
        toastTip.SetActive(false);
    }

    // 隐藏弹出框
    public void def_hideDoTip()
    {
        dotip.SetActive(false);
    }


    /// <summary>
    /// Stage level, which Update raises once per 20 point awards.
    /// </summary>
    public int def_getlv()
    {
        return level;
    }


    // 显示退出面板
    public void def_showExitTip()
    {
        Exittip.SetActive(true);
    }

    public void def_hideExitTip()
    {

        Exittip.SetActive(false);
    }


    /// <summary>
    /// 显示结束界面
    /// </summary>
    public void def_showGameOvertipTip()
    {
        GameOvertip.SetActive(true);
        // Freezing timeScale also stops scaled timers such as the pending toast Invoke.
        Time.timeScale = 0f;
    }
    public void def_hideGameOvertipTip()
    {

        GameOvertip.SetActive(false);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// 显示胜利界面
    /// </summary>
    public void def_showWintipTip()
    {
        Wintip.SetActive(true);
        Time.timeScale = 0f;
    }
    public void def_hideWintipTip()
    {

        Wintip.SetActive(false);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Switches between normal speed and 2.5x speed and swaps the button sprite to match.
    /// </summary>
    public void def_change_one_two()
    {
        if (nowDouble)
        {
            nowDouble = false;
            def_setGame_1();
        }
        else
        {
            nowDouble = true;
            def_setGame_2();
        }
    }

    private void def_setGame_1()
    {
        Time.timeScale = 1f;
        btn_double.GetComponent<Image>().sprite = one;
    }
    private void def_setGame_2()
    {
        Time.timeScale = 2.5f;
        btn_double.GetComponent<Image>().sprite = two;
    }

    // 建筑物升级
    public void def_jainzhu_s_lv_up()
    {
        jianzhu_index = 0;
        // Cost grows as level times (level + 5): level 1 costs 6 points, level 2 costs 14, and
        // level 3 costs 24.
        needLvUp = jianzhu_s * (jianzhu_s + 5);
        text_lv_up_tip.text = needLvUp.ToString("0");
        lv_up_jianzhu_Tip.SetActive(true);
    }
    public void def_jainzhu_ss_lv_up()
    {
        jianzhu_index = 1;
        needLvUp = jianzhu_ss * (jianzhu_ss + 5);
        text_lv_up_tip.text = needLvUp.ToString("0");
        lv_up_jianzhu_Tip.SetActive(true);
    }
    public void def_jainzhu_sss_lv_up()
    {
        jianzhu_index = 2;
        needLvUp = jianzhu_sss * (jianzhu_sss + 5);
        text_lv_up_tip.text = needLvUp.ToString("0");
        lv_up_jianzhu_Tip.SetActive(true);
    }

    public void def_show_change_zuanshi_to_jifen()
    {
        change_zuanshi_to_jifen_Tip.SetActive(true);
    }

    public void def_change_JF_ZS()
    {
        // Each confirmed exchange converts chuangeNeed diamonds into exactly one point.
        if (num_zuanshi < chuangeNeed)
        {
            def_setToast("钻石不足" + chuangeNeed.ToString() + ",无法兑换", 1.2f);
            return;
        }

        def_play_lv_up_sound();
        num_zuanshi -= chuangeNeed;
        num_jifen++;
        def_hide_change_zuanshi_to_jifen();
    }
    public void def_hide_change_zuanshi_to_jifen()
    {

        change_zuanshi_to_jifen_Tip.SetActive(false);
    }

    public void def_hide_lv_up_tip()
    {
        lv_up_jianzhu_Tip.SetActive(false);
    }

    private void def_play_lv_up_sound()
    {
        int randomIndex = UnityEngine.Random.Range(0, 2);
        if (randomIndex == 0)
        {
            AudioManager.Instance.PlaySound("lv_up_01");
        }
        else
        {
            AudioManager.Instance.PlaySound("lv_up_02");
        }
    }

    private void def_play_player_lv_up_sound()
    {
        int randomIndex = UnityEngine.Random.Range(0, 3);
        if (randomIndex == 0)
        {
            AudioManager.Instance.PlaySound("et_unit_produce_01");
        }
        else if (randomIndex == 1)
        {
            AudioManager.Instance.PlaySound("et_unit_produce_02");
        }
        else
        {
            AudioManager.Instance.PlaySound("et_unit_produce_03");
        }

    }

    public void def_jianzhu_lv_up_sure()
    {
        // Spends needLvUp points on the building recorded in jianzhu_index. Index 0 and 1 select
        // the first two buildings, and any other value raises the third.
        if (needLvUp > num_jifen)
        {
            def_setToast("材料不足" + needLvUp.ToString() + ",无法升级", 1.2f);
        }
        else
        {
            num_jifen -= needLvUp;
            def_play_lv_up_sound();
            if (jianzhu_index == 0)
            {
                jianzhu_s++;
                text_jianzhu_s.text = jianzhu_s.ToString("0");
            }
            else if (jianzhu_index == 1)
            {
                jianzhu_ss++;
                text_jianzhu_ss.text = jianzhu_ss.ToString("0");
            }
            else
            {
                jianzhu_sss++;
                text_jianzhu_sss.text = jianzhu_sss.ToString("0");
            }
        }
        // The upgrade panel closes whether or not the upgrade succeeded.
        def_hide_lv_up_tip();
    }

    /// <summary>
    /// Building levels read by other scripts; each starts at 1 and only rises here through
    /// def_jianzhu_lv_up_sure.
    /// </summary>
    public int def_get_jianzhu_lv_s()
    {
        return jianzhu_s;
    }
    public int def_get_jianzhu_lv_ss()
    {
        return jianzhu_ss;
    }
    public int def_get_jianzhu_lv_sss()
    {
        return jianzhu_sss;
    }
    public void def_set_jifen(int num)
    {
        // Each call counts once toward the 20 awards needed for a stage level, whatever the amount
        // added.
        level_up_need++;
        num_jifen += num;
        text_jifen.text = num_jifen.ToString("0");
    }

    /// <summary>
    /// Adds the amount (a negative value spends) and refreshes both diamond labels at once.
    /// </summary>
    public void def_set_zuanshi(int num)
    {
        num_zuanshi += num;
        text_zuanshi.text = num_zuanshi.ToString("0");
        def_set_zuanshi_tip();
    }
    private void def_set_zuanshi_tip()
    {
        text_zuanshi_tip.text = num_zuanshi.ToString("0");
    }

    public void def_reLoadGame()
    {
        // timeScale carries over between scenes, so it is reset here in case a pause or 2.5x speed
        // was active.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void def_returnHome()
    {
        Time.timeScale = 1f;
        // Loads the scene just before this one in build order; the home screen moves forward with
        // +1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);

    }
}
