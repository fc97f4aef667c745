/*
 * Calls ConfigEngine.fetchCfg in Start, which leads to PromoteEngine filling and showing this
 * panel. show and hide toggle its GameObject. A click opens the store URL held by PromoteEngine.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromoteIconPanel : MonoBehaviour {

    // Use this for initialization
    void Start () {
        ConfigEngine cfgEngine= GameObject.FindObjectOfType<ConfigEngine>();
        if (cfgEngine)
        {
            cfgEngine.fetchCfg();
        }
    }

    //显示
    public void show()
    {
        gameObject.SetActive(true);
    }

    //关闭
    public void hide()
    {
        gameObject.SetActive(false);
    }

    //icon按钮，点击
    public void onIconClick()
    {
        if(PromoteEngine.sInstance)
        {
            PromoteEngine.sInstance.openAppStoreUrl();
        }
    }
}
