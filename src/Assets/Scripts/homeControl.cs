/*
 * Runs the title scene. It resets game speed, hides the tip panel, and on start plays the go
 * animations and sounds. It then slides three figures right and loads the next scene in build
 * order after 1.3 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class homeControl : MonoBehaviour
{
    public GameObject tip;

    public GameObject bot;
    Animator anim_bot;
    public GameObject gun;
    Animator anim_gun;
    public GameObject mag;
    Animator anim_mag;
    public GameObject dun;
    Animator anim_dun;

    public float moveSpeed;
    /// <summary>
    /// Becomes false on the first start press; it blocks repeat presses and switches on the sliding
    /// in Update.
    /// </summary>
    bool canGo = true;
    // Start is called before the first frame update
    void Start()
    {
        // Resets the game speed to 1 on entry, in case an earlier scene left it paused or sped up.
        Time.timeScale = 1f;
        tip.SetActive(false);

        anim_bot = bot.GetComponent<Animator>();
        anim_gun = gun.GetComponent<Animator>();
        anim_mag = mag.GetComponent<Animator>();
        anim_dun = dun.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (canGo == false)
        {
            // Moves right at moveSpeed world units per second, independent of frame rate.
            gun.transform.position += new Vector3(Time.deltaTime * moveSpeed, 0, 0);
            mag.transform.position += new Vector3(Time.deltaTime * moveSpeed, 0, 0);
            dun.transform.position += new Vector3(Time.deltaTime * moveSpeed, 0, 0);
        }
    }

    // 开始游戏，跳转到下个界面
    public void def_startGame()
    {
        if (canGo == false)
        {
            return;
        }
        canGo = false;

        anim_bot.SetBool("isGo", true);
        anim_gun.SetBool("isGo", true);
        anim_mag.SetBool("isGo", true);
        anim_dun.SetBool("isGo", true);

        // One fixed sound plays, then one of three picked at random; Range(0, 3) returns 0, 1 or
        // 2.
        AudioManager.Instance.PlaySound("et_sd_garcher_die_02");

        int randIndex = UnityEngine.Random.Range(0, 3);
        if (randIndex == 0)
        {
            AudioManager.Instance.PlaySound("et_ob_ligntning_01");
        }
        else if (randIndex == 1)
        {
            AudioManager.Instance.PlaySound("et_ob_ligntning_02");
        }
        else if (randIndex == 2)
        {
            AudioManager.Instance.PlaySound("et_ob_ligntning_03");
        }

        // The delay lets the animations run before the scene changes; the game scene must follow
        // this one in build order.
        Invoke("def_LoadScene", 1.3f);

    }

    private void def_LoadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void deg_showTip()
    {
        tip.SetActive(true);
    }
    public void deg_hideTip()
    {
        tip.SetActive(false);
    }
}
