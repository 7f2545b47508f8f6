/*
 * Moves an enemy along its waypoints, takes damage from player bullets and reports reaching the
 * home or dying to gameUIControl. Damage is the bullet's hit value raised five percent for each
 * level above 1 across three building levels. On death the enemy adds score and gems, plays an
 * animation and is destroyed after dieAnimTime.
 */
using UnityEngine;

public class enemy_run : MonoBehaviour
{
    public GameObject[] wayPoints;
    public float speed;
    /// <summary>
    /// Starts at 1, so wayPoints[0] is never a movement target.
    /// </summary>
    int index = 1;

    float START_END_dis = 0.01f;

    public float hp = 1;
    public float dieAnimTime = 1;
    public int zuanshi;
    public int jifen = 1;

    Vector3 startPosition;
    Vector3 endPosition;

    SpriteRenderer sr;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (wayPoints.Length != 0 && index < wayPoints.Length)
        {
            startPosition = gameObject.transform.position;
            endPosition = wayPoints[index].transform.position;

            if(startPosition.x > endPosition.x)
            {
                sr.flipX = true;
            }
            else
            {
                sr.flipX = false;
            }
            transform.position = Vector3.MoveTowards(startPosition, endPosition, Time.deltaTime * speed);
            
            // Distance is measured from the position before this frame's move, so index advances
            // on the frame after the enemy arrives.
            if (Vector3.Distance(startPosition, endPosition) <= START_END_dis)
            {
                index++;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //碰到家园则扣血
        if(collision.tag == "Done")
        {
            gameUIControl.Instance.def_setHP_jian();

            Destroy(gameObject);
        }
        //碰到子弹则扣血
        if(collision.tag == "PlayerBullet")
        {
            int dunlv = gameUIControl.Instance.def_get_jianzhu_lv_s();
            int magiclv = gameUIControl.Instance.def_get_jianzhu_lv_ss();
            int magicslv = gameUIControl.Instance.def_get_jianzhu_lv_sss();

            float hit = 0;
            // Each lookup throws when the bullet lacks that component, and the exception is caught
            // and logged. A magic bullet's value replaces a shield bullet's if both exist, and hit
            // stays 0 if neither does.
            try
            {
                hit = collision.gameObject.GetComponent<bulletPre_dun>().def_get_hit_num();
            }
            catch (System.Exception error)
            {
                Debug.Log("Get Bullet Hit_dun Num Erroe ============= >>> " + error);
            }

            try
            {
                hit = collision.gameObject.GetComponent<bulletPre_magic>().def_get_hit_num();
            }
            catch (System.Exception error)
            {
                Debug.Log("Get Bullet Hit_magic Num Erroe ============= >>> "+error);
            }

            // Levels 2, 3 and 1 give (1 + 2 + 0) * 0.05 = 0.15, so a hit of 2 removes 2.3 hp.
            float ex_hit = ((dunlv -1) + (magiclv -1) + (magicslv -1)) * 0.05f;

            hp -= hit + (hit * ex_hit);

            if (hp <= 0)
            {
                gameUIControl.Instance.def_set_jifen(jifen);
                gameUIControl.Instance.def_set_zuanshi(zuanshi);

                def_destroy();
            }
        }
    }

    void def_destroy()
    {
        // Values run 0 to 3, so each death sound has a one in four chance and half of all deaths
        // are silent.
        int num = Random.Range(0, 4);
        if (num == 0)
        {
            AudioManager.Instance.PlaySound("et_sd_gglic_die_01");
        }else if(num == 2)
        {
            AudioManager.Instance.PlaySound("et_sd_gglic_die_02");
        }

        GetComponent<Animator>().SetBool("isDie", true);
        speed = 0;
        // Removing the collider stops further triggers, so rewards are not given twice while the
        // death animation plays.
        Destroy(GetComponent<Collider2D>());

        Destroy(gameObject, dieAnimTime);
    }
}
