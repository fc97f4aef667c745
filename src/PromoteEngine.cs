/*
 * Shows a cross-promotion picture or icon, depending on mMode. In image mode, Start fetches JSON
 * for appName, caches it in PlayerPrefs and parses it to get the picture and store URLs. GetImage
 * then shows the picture from disk or downloads it and saves it. In icon mode the panel stays
 * hidden until ConfigEngine calls onLoadIconConfig. GetIcon then downloads the icon, shows it in
 * PromoteIconPanel and saves it. Both modes set mAppUrl, which openAppStoreUrl opens.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PromoteEngine : MonoBehaviour, Engine {

    public Image mPicImage;
    public GameObject mImagePanel;
    /// <summary>
    /// The last texture loaded, shared by the download and load coroutines.
    /// </summary>
    private Texture2D newTexture;
    PromoteIconPanel mIconPanel;
    public PromoteMode mMode;
    public enum PromoteMode
    {
        MODE_ICON,
        MODE_IMAGE
    }
    public string appName = "PlatBoy";
    public string promote_url = "https://promote-service.example/";
    static string KEY_LOCAL_CONF = "key_local_conf";
    /// <summary>
    /// An empty string means unset. GetImage and GetIcon stop at once, and openAppStoreUrl opens
    /// nothing.
    /// </summary>
    private string mPicUrl = string.Empty;
    private string mAppUrl = string.Empty;
    private string mIconUrl = string.Empty;

    //singleton
    public static PromoteEngine sInstance;

    //UnityEngine method
    void Start() {
        // ConfigEngine and PromoteIconPanel reach this object through sInstance after Start.
        sInstance = this;
        if (mMode == PromoteMode.MODE_IMAGE)
        {
            StartCoroutine(LoadNetworkConfig());
        }
        else if (mMode == PromoteMode.MODE_ICON)
        {
            // In icon mode the panel is hidden until an icon arrives.
            mIconPanel = FindObjectOfType<PromoteIconPanel>();
            if (mIconPanel)
            {
                mIconPanel.hide();
            }
        }

    }

    //user method
    private void LoadLocalConfig() {

        string str = PlayerPrefs.GetString(KEY_LOCAL_CONF);
        // PlayerPrefs returns an empty string when the key is absent, so a first run with a failed
        // fetch only logs.
        if (str != null && !string.Empty.Equals(str))
        {
            JsonData data = JsonMapper.ToObject(str);
            Debug.Log("name=" + data["name"] + " pic_url=" + data["pic_url"] + " app_url=" + data["app_url"]);
            // Expects "pic_url" and "app_url" as JSON string fields.
            mPicUrl = (string)data["pic_url"];
            mAppUrl = (string)data["app_url"];
            if (mMode == PromoteMode.MODE_IMAGE)
            {
                StartCoroutine(GetImage());
            }
            else if (mMode == PromoteMode.MODE_ICON)
            {
                StartCoroutine(GetIcon());
            }
        }
        else
        {
            Debug.Log("local cofing is null");
        }

    }
    IEnumerator LoadNetworkConfig() {
        string url = promote_url + "promote/game/" + appName;
        WWW w = new WWW(url);

        while (!w.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        if (w.error != null)
        {
            Debug.LogError(w.error);
        }
        else
        {
            //write result to local pref
            PlayerPrefs.SetString(KEY_LOCAL_CONF, w.text);
        }
        w.Dispose();

        // The text saved just above (or, after a failed fetch, the last good one) is what
        // LoadLocalConfig parses, so fresh and cached responses share one parser.
        LoadLocalConfig();
    }

    /// <summary>
    /// Called by ConfigEngine.handleConfig with the game it picked. This replaces both the icon URL
    /// and the store URL.
    /// </summary>
    public void onLoadIconConfig(string icon_url,string store_url)
    {
        Debug.Log("onLoadIconConfig url:" + icon_url);
        mIconUrl = icon_url;
        mAppUrl = store_url;
        StartCoroutine(GetIcon());
    }

    //获取游戏图标
    IEnumerator GetIcon()
    {

        if (string.IsNullOrEmpty(mIconUrl))
        {
            yield break;
        }
        WWW w = new WWW(mIconUrl);
        // Yielding the WWW suspends the coroutine until the download finishes.
        yield return w;
        newTexture = w.texture;
        // The texture is re-encoded as PNG so the saved file can be read back as an image.
        byte[] pngData = newTexture.EncodeToPNG();

        // The panel is looked up again if Start found none.
        if(mIconPanel == null)
        {
            mIconPanel = FindObjectOfType<PromoteIconPanel>();
        }

        if (mIconPanel != null)
        {
            // The panel is shown before the Image is looked up in it and its children.
            mIconPanel.show();
            Image img = mIconPanel.gameObject.GetComponentInChildren<Image>();
            if (img)
            {
                // The sprite covers the whole texture, with a centred pivot.
                img.sprite = Sprite.Create(newTexture, new Rect(0, 0, newTexture.width, newTexture.height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                Debug.LogError("can't find iconImg");
            }

            try
            {
                if (!System.IO.Directory.Exists(GetFilePath()))
                {
                    System.IO.Directory.CreateDirectory(GetFilePath());
                }
                // The file is saved under persistentDataPath with a name derived from the URL.
                // Only IOException is caught here.
                string savePath = GetFilePath() + GetFileName(mIconUrl);
                System.IO.File.WriteAllBytes(savePath, pngData);
                Debug.Log("savePath:" + savePath);
            }
            catch (System.IO.IOException e)
            {
                Debug.LogError(e);
            }
        }
        else
        {
            Debug.Log("GetIcon icon panel is null");
        }

    }

    //获取本地游戏图标
    IEnumerator loadLocalIcon()
    {
        // Reads the file that GetIcon saved for the same mIconUrl, via a file URL.
        string iconPath = "file:///" + GetFilePath() + GetFileName(mIconUrl);
        Debug.Log("loadLocalImage:" + iconPath);
        WWW w = new WWW(iconPath);
        yield return w;

        if (w.isDone)
        {
            newTexture = w.texture;
            if(mIconPanel!=null && newTexture != null)
            {
                mIconPanel.show();
                Image img = mIconPanel.gameObject.GetComponentInChildren<Image>();
                if (img)
                {
                    img.sprite = Sprite.Create(newTexture, new Rect(0, 0, newTexture.width, newTexture.height), new Vector2(0.5f, 0.5f));
                }
                else
                {
                    Debug.LogError("can't find iconImg");
                }
            }
            else
            {
                if(mIconPanel == null)
                {
                    Debug.Log("loadLocalIcon icon panel is null");
                }
                if(newTexture == null)
                {
                    Debug.Log("loadLocalIcon newTexture is null");
                    if(mIconPanel!=null)
                    {
                        // When the file gives no texture, the panel is hidden rather than left
                        // empty.
                        mIconPanel.hide();
                    }
                }
            }

        }
    }


    //获取游戏大图
    IEnumerator GetImage()
    {
        
        if(string.IsNullOrEmpty(mPicUrl))
        {
            yield break;
        }
        string imgPath = GetFilePath() + GetFileName(mPicUrl);
        // If a file already exists for this URL, it is reused and the download is skipped.
        if (System.IO.File.Exists(imgPath))
        {
            StartCoroutine(loadLocalImage());
            yield return -1;
        }
        else
        {
            WWW w = new WWW(mPicUrl);
            yield return w;
            newTexture = w.texture;
            byte[] pngData = newTexture.EncodeToPNG();
            mPicImage.sprite = Sprite.Create(newTexture, new Rect(0, 0, newTexture.width, newTexture.height), new Vector2(0.5f, 0.5f));
            mImagePanel.SetActive(true);

            try
            {
                if (!System.IO.Directory.Exists(GetFilePath()))
                {
                    System.IO.Directory.CreateDirectory(GetFilePath());
                }
                string savePath = GetFilePath() + GetFileName(mPicUrl);
                System.IO.File.WriteAllBytes(savePath, pngData);
                Debug.Log("savePath:" + savePath);
            }
            catch (System.IO.IOException e)
            {
                Debug.LogError(e);
            }
        }

    }

    //获取本地游戏大图
    IEnumerator loadLocalImage()
    {
        string imgPath = "file:///" + GetFilePath() + GetFileName(mPicUrl);
        Debug.Log("loadLocalImage:" + imgPath);
        WWW w = new WWW(imgPath);
        yield return w;

        if (w.isDone)
        {
            newTexture = w.texture;
            mPicImage.sprite = Sprite.Create(newTexture, new Rect(0, 0, newTexture.width, newTexture.height), new Vector2(0.5f, 0.5f));
            mImagePanel.SetActive(true);
            Debug.Log("load local");
        }
    }

    //图片路径
    string GetFilePath()
    {
        // The trailing slash lets a file name be appended directly.
        return Application.persistentDataPath + "/";
    }

    string GetFileName(string url)
    {
        // The file name is the decimal hash with no extension. Example: a hash of -12345 gives
        // "-12345".
        return url.GetHashCode() + string.Empty;
    }

    //关闭游戏大图
    public void hidePromotePanel()
    {
        mImagePanel.SetActive(false);
    }

    public void hideIconPanel()
    {
        if(mIconPanel)
        {
            mIconPanel.hide();
        }
    }

    //打开商店链接
    public void openAppStoreUrl()
    {
        if (!string.IsNullOrEmpty(mAppUrl))
        {
            Application.OpenURL(mAppUrl);
        }
    }

    public string getTag()
    {
        return "PromoteEngine";
    }
}
