// The host's part: the Home and Game scenes, built from the game's classes as the Unity scenes hold them.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static List<GameObject> panels = new List<GameObject>();
    static Transform prefabs;
    static GameObject[] path;

    public static void Start()
    {
        Engine.Start(("Home", BuildHome), ("Game", BuildGame));
    }

    static void BuildHome()
    {
        panels.Clear();
        AddAudio();
        homeControl home = new GameObject("homeControl").AddComponent<homeControl>();
        home.tip = Panel("tip");
        home.bot = Actor("bot", -4);
        home.gun = Actor("gun", -2);
        home.mag = Actor("mag", 0);
        home.dun = Actor("dun", 2);
        home.moveSpeed = 6;
    }

    static void BuildGame()
    {
        panels.Clear();
        AddAudio();
        GameObject holder = new GameObject("Prefabs");
        holder.SetActive(false);
        prefabs = holder.transform;

        // The path: right along y = 0, down, then left along y = -3 to the Done object.
        path = new[] { Make("WayPoint_1", -12, 0), Make("WayPoint_2", 12, 0), Make("WayPoint_3", 12, -3), Make("WayPoint_4", -12, -3) };
        GameObject done = Make("Done", -12, -3);
        done.tag = "Done";
        done.AddComponent<CircleCollider2D>();

        gameUIControl ui = new GameObject("gameUIControl").AddComponent<gameUIControl>();
        GameObject dotip = Panel("dotip");
        dotip.tag = "DoTip";
        GameObject exittip = Panel("Exittip");
        exittip.tag = "ExitTip";
        GameObject gameOvertip = Panel("GameOvertip");
        GameObject toastTip = Panel("toastTip");
        Text("content", "", toastTip);
        GameObject lvUpTip = Panel("lv_up_jianzhu_Tip");
        GameObject changeTip = Panel("change_zuanshi_to_jifen_Tip");
        Set(ui, "dotip", dotip, "Exittip", exittip, "GameOvertip", gameOvertip, "Wintip", Panel("Wintip"), "toastTip", toastTip,
            "lv_up_jianzhu_Tip", lvUpTip, "change_zuanshi_to_jifen_Tip", changeTip, "chuangeNeed", 50, "num_zuanshi", 150);
        ui.text_jifen_ = Text("text_jifen");
        ui.text_zuanshi_ = Text("text_zuanshi");
        ui.text_zuanshi_tip_ = Text("text_zuanshi_tip", "", dotip);
        ui.text_jianzhu_s_ = Text("text_jianzhu_s");
        ui.text_jianzhu_ss_ = Text("text_jianzhu_ss");
        ui.text_jianzhu_sss_ = Text("text_jianzhu_sss");
        ui.text_lv_up_tip_ = Text("text_lv_up_tip", "", lvUpTip);
        ui.text_change_zuanshi_to_jifen_ = Text("text_change_zuanshi_to_jifen", "", changeTip);
        ui.build_needNum = 50;
        ui.PlayerHeart = new[] { Make("heart_1"), Make("heart_2"), Make("heart_3") };
        ui.one = new Sprite { name = "x1" };
        ui.two = new Sprite { name = "x2" };
        ui.btn_double = Make("btn_double");
        ui.btn_double.AddComponent<Image>().sprite = ui.one;
        ui.HechengAnim = Prefab("HechengAnim");
        ui.HechengAnim.AddComponent<LvupAnimDestroy>();

        // 44 slots: 22 above the first lane, 22 between the two lanes.
        GameObject[] points = new GameObject[44];
        Sprite slot = new Sprite { name = "slot" };
        for (int i = 0; i < 44; i++)
        {
            points[i] = Make("Player_Point_" + (i + 1), -10.5f + i % 22, i < 22 ? 1.5f : -1.5f);
            points[i].AddComponent<SpriteRenderer>().sprite = slot;
            points[i].AddComponent<SpriteEvent>().clickedSprite = new Sprite { name = "slot_clicked" };
        }
        Set(ui, "Player_lv1", Towers(1), "Player_lv2", Towers(2), "Player_lv3", Towers(3), "Players", new GameObject[44], "PlayerPoints", points);

        buildEnemyControl enemies = new GameObject("buildEnemyControl").AddComponent<buildEnemyControl>();
        enemies.enemyList_lv1 = new[] { Enemy("enemy_lv1", 2, 1, 5) };
        enemies.enemyList_lv2 = new[] { Enemy("enemy_lv2", 2, 3, 8) };
        enemies.enemyList_lv3 = new[] { Enemy("enemy_lv3", 2.5f, 6, 10) };
        enemies.enemyList_lv4 = new[] { Enemy("enemy_lv4", 3, 10, 15) };
        enemies.enemyMiniBossList = new[] { Enemy("miniboss", 1.5f, 20, 30) };
        enemies.enemyBossList = new[] { Enemy("boss", 1, 60, 100) };
        enemies.buildPoint = path[0];
        enemies.time = 0.5f;
        enemies.Enum = 2;
        enemies.guanka_text_ = Text("guanka_text");
        enemies.guanka_text_tip_ = Text("guanka_text_tip", "", gameOvertip);
        enemies.doenTip = new[] { Text("countdown_3", "3"), Text("countdown_2", "2"), Text("countdown_1", "1"), Text("countdown_go", "GO") };
    }

    static void AddAudio()
    {
        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.musicPlayer = new GameObject("Music").AddComponent<AudioSource>();
        audio.musicPlayer.isPlaying = true;
        audio.SoundPlayer = new GameObject("Sound").AddComponent<AudioSource>();
    }

    // Each level's towers: a bow (gong), a crossbow (nu) and a mage (magic), the higher levels hitting harder.
    static GameObject[] Towers(int lv)
    {
        float hit = lv == 3 ? 4 : lv;
        GameObject arrow = Bullet<bulletPre_dun>("arrow_lv" + lv, hit);
        GameObject ball = Bullet<bulletPre_magic>("magic_ball_lv" + lv, hit);
        ball.AddComponent<Animator>();
        return new[] { Tower<gongShoot>("gong_lv" + lv, arrow), Tower<nuShoot>("nu_lv" + lv, arrow), Tower<magicShoot>("magic_lv" + lv, ball) };
    }

    static GameObject Tower<T>(string name, GameObject bullet) where T : MonoBehaviour, new()
    {
        GameObject tower = Prefab(name);
        tower.AddComponent<Animator>();
        tower.AddComponent<CircleCollider2D>().radius = 2.5f;
        Set(tower.AddComponent<T>(), "arrow", bullet, "force", 10f, "shootWaitTime", 0.7f, "shootShootAnimTime", 0.5f);
        return tower;
    }

    static GameObject Bullet<T>(string name, float hit) where T : MonoBehaviour, new()
    {
        GameObject bullet = Prefab(name);
        bullet.tag = "PlayerBullet";
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<CircleCollider2D>().radius = 0.2f;
        Set(bullet.AddComponent<T>(), "hitNum", hit, "destroyTime", 1f);
        return bullet;
    }

    static GameObject Enemy(string name, float speed, float hp, int zuanshi)
    {
        GameObject enemy = Prefab(name);
        enemy.tag = "Enemy";
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<CircleCollider2D>();
        enemy_run run = enemy.AddComponent<enemy_run>();
        run.wayPoints = path;
        run.speed = speed;
        run.hp = hp;
        run.zuanshi = zuanshi;
        run.jifen = 1;
        run.dieAnimTime = 0.5f;
        return enemy;
    }

    static GameObject Actor(string name, float x)
    {
        GameObject actor = Make(name, x);
        actor.AddComponent<Animator>();
        return actor;
    }

    static GameObject Panel(string name)
    {
        GameObject panel = Make(name);
        panels.Add(panel);
        return panel;
    }

    static GameObject Text(string name, string text = "", GameObject parent = null)
    {
        GameObject go = Make(name);
        go.transform.SetParent(parent?.transform);
        go.AddComponent<TextMeshProUGUI>().text = text;
        return go;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name);
        prefab.transform.SetParent(prefabs);
        return prefab;
    }

    static GameObject Make(string name, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // Sets serialized fields, private ones too, as Unity's scene loader does.
    static void Set(object component, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
    }
}
