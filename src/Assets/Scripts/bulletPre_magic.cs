/*
 * A magic bullet that gives enemies its hit value and ends on touching an Enemy or after
 * destroyTime seconds. It can play one of two hit sounds at random, then runs its removal
 * animation before it is destroyed.
 */
using UnityEngine;

public class bulletPre_magic : MonoBehaviour
{
    [SerializeField]
    private float hitNum = 1;
    [SerializeField]
    private float destroyTime;
    [SerializeField]
    private bool PlayDestroySound = true;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("def_destroy", destroyTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public float def_get_hit_num()
    {
        return hitNum;
    }
    void def_destroy()
    {
        if (PlayDestroySound)
        {
            if (Random.Range(0, 2) == 0)
            {
                AudioManager.Instance.PlaySound("et_sd_alchemist_hit_01");
            }
            else
            {
                AudioManager.Instance.PlaySound("et_sd_alchemist_hit_02");
            }
        }

        // The 0.35 second delay lets the isDel animation play, while the frozen body and removed
        // collider keep the bullet from moving or hitting anything in that time.
        GetComponent<Animator>().SetBool("isDel", true);
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        Destroy(GetComponent<Collider2D>());
        Destroy(gameObject, 0.35f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Enemy")
        {
            def_destroy();
        }
    }
}
