/*
 * Drives a ranged unit that fires projectiles at enemies inside its trigger. OnTriggerStay2D
 * records the latest enemy position and arms a shot, and OnTriggerExit2D disarms it. Update fires
 * once both the arm flag is set and enough time has passed. The coroutine faces the target, waits
 * out the attack animation, plays one of three sounds, and launches a projectile rotated and
 * moving toward the recorded position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gongShoot : MonoBehaviour
{

    // 可调整参数
    [SerializeField]
    private float shootWaitTime = 1.2f;    // 两次射击的等待时间
    [SerializeField]
    private float shootShootAnimTime = 1.3f;    // 动画播放的时间
    [SerializeField]
    GameObject arrow;
    [SerializeField]
    float force;


    float theta;    // 角度
    float velocity; // 速度
    bool canShoot;  // 判断敌人是否已经进入范围区
    float waitTime; // 这次射击的间隔时间
    Vector3 enemyVE3;
    Animator anim;

    // 初始化函数
    void Start()
    {
        // 获取动画组件
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// With the defaults, a shot needs more than 1.2 + 1.3 = 2.5 s since the last one. canShoot is
    /// cleared at once so that a single shot starts, and the next trigger stay sets it again.
    /// </summary>
    void Update()
    {

        waitTime += Time.deltaTime;
        if (canShoot == true && waitTime > (shootWaitTime + shootShootAnimTime))
        {
            canShoot = false;
            waitTime = 0;
            StartCoroutine(def_doAnim());
        }

    }

    // 播放攻击动画
    private IEnumerator def_doAnim()
    {
        // A negative x scale mirrors the unit to face a target on its left.
        anim.SetBool("isShoot", true);

        // 方向
        if (transform.position.x > enemyVE3.x)
        {
            transform.localScale = new Vector3(-0.77f, 0.77f, 0.77f);
        }
        else
        {
            transform.localScale = new Vector3(0.77f, 0.77f, 0.77f);
        }

        // The target position is read only after this wait, so the shot aims at wherever the enemy
        // was last reported, not where it stood when the animation began.
        yield return new WaitForSeconds(shootShootAnimTime);

        int randomIndex = UnityEngine.Random.Range(0, 3);
        if (randomIndex == 0)
        {
            AudioManager.Instance.PlaySound("et_sd_archer_shot_01");
        }
        else if (randomIndex == 1)
        {
            AudioManager.Instance.PlaySound("et_sd_archer_shot_02");
        }
        else
        {
            AudioManager.Instance.PlaySound("et_sd_archer_shot_03");
        }



        GameObject obj = Instantiate(arrow, transform.position, Quaternion.identity);
        //箭的方向（实例化的新箭）
        Vector2 direction = enemyVE3 - obj.transform.position;
        //求箭的角度
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // Points the projectile's +x axis at the target about the z axis, using the angle in
        // degrees from Atan2.
        obj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);


        obj.transform.localScale = new Vector3(0.77f, 0.77f, 0.77f);
        Vector2 shootDirection = ((Vector2)enemyVE3 - (Vector2)transform.position).normalized;
        // The speed equals force whatever the distance, because the direction is normalized first.
        obj.GetComponent<Rigidbody2D>().velocity = shootDirection * force;



        velocity = (shootDirection * force).magnitude;

        anim.SetBool("isShoot", false);
    }

    /// <summary>
    /// When several enemies overlap the trigger, the last one reported in the physics step becomes
    /// the target.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            enemyVE3 = collision.gameObject.transform.position;
            canShoot = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            canShoot = false;
        }
    }
}
