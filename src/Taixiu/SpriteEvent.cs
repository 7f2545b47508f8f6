using UnityEngine;
public class SpriteEvent : MonoBehaviour {
    public enum BTN_TYPE
    {
		DEFAULT,
        NORMAL
    };
    public BTN_TYPE btnType;
    private Sprite defaultSprite;
	public Sprite clickedSprite ;
	private SpriteRenderer render ;
	// Use this for initialization
	void Start () {
		render =  gameObject.GetComponent<SpriteRenderer>();
		defaultSprite = render.sprite;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDown(){
        if (btnType == BTN_TYPE.DEFAULT)
        {
            render.color = Color.gray;
        }
        else if (btnType == BTN_TYPE.NORMAL)
        {
            render.sprite = clickedSprite;
        }

	}
	void OnMouseUp(){
        if (btnType == BTN_TYPE.DEFAULT)
        {
            render.color = Color.white;
        }
        else if (btnType == BTN_TYPE.NORMAL)
        {
            render.sprite = defaultSprite;
        }

        GameObject go = GameObject.FindWithTag("DoTip");
        if (go != null && go.activeSelf)
        {
            return;
        }
        GameObject exitTipGo = GameObject.FindWithTag("ExitTip");
        if (exitTipGo != null && exitTipGo.activeSelf)
        {
            return;
        }
        Debug.Log("点击位置：" + gameObject.name);
		gameUIControl.Instance.def_showDoTip(this.gameObject.name, this.gameObject.transform);
	}
}
