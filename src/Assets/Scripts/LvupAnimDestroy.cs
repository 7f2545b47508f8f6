using UnityEngine;

public class LvupAnimDestroy : MonoBehaviour
{
    [SerializeField]
    private float destroyTime = 1f;
    void Start()
    {
        // Schedules removal of this object destroyTime seconds after Start runs.
        Destroy(gameObject, destroyTime);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
