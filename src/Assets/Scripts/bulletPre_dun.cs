/*
 * A bullet that reports its hit value to enemies and removes itself when it touches an object
 * tagged Enemy or after destroyTime seconds, whichever comes first.
 */
using UnityEngine;

public class bulletPre_dun : MonoBehaviour
{
    [SerializeField]
    private float hitNum = 1;
    [SerializeField]
    private float destroyTime;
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
        // Destroy takes effect at frame end, so freezing the body and removing the collider first
        // stops it moving or triggering again meanwhile.
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        Destroy(GetComponent<Collider2D>());
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Enemy")
        {
            def_destroy();
        }
    }
}
