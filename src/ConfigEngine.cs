/*
 * Loads a JSON config that lists promoted games and custom key/value settings. fetchCfg downloads
 * it from mCfgUrl, or reads the PlayerPrefs cache or the bundled "local" resource when no URL is
 * set or the download fails. A parsed config always becomes mConfig, but it is written to the
 * cache only when its version is newer than the cached one. handleConfig then passes the settings
 * to ConfigParserManager and sends one weighted-random game to PromoteEngine.sInstance. Start must
 * run before fetchCfg because it picks the URL and initialises the parser table.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class ConfigEngine : MonoBehaviour {
    public string json_ios_url;
    public string json_gp_url;
    public string json_amazon_url;
    public string json_hw_url;
    /// <summary>
    /// Set in Start. When it is null or empty, fetchCfg skips the network and uses the local copy.
    /// </summary>
    private string mCfgUrl;

    public string[] customConfigKeys;

    /// <summary>
    /// PlayerPrefs keys for the cached version and the raw JSON text. A missing version reads as
    /// -1, which means nothing has been cached yet.
    /// </summary>
    private const string KEY_VERSION = "config_version";
    private const string KEY_TEXT = "config_text";

    private Config mConfig;

    void Start() {
        // The default URL, replaced for the one channel value checked below.
        mCfgUrl = json_gp_url;
        if (FEngine.Channel.Huawei == FEngine.sInstance.uChannel) {
            Debug.Log("is Huawei");
            mCfgUrl = json_hw_url;
        }
        ConfigParserManager.getInstance().initConfigTable(customConfigKeys);
    }

    public void fetchCfg() {
        if (string.IsNullOrEmpty(mCfgUrl)) {
            loadLocalConfig();
        } else {
            StartCoroutine(loadNetworkConfig());
        }

    }

    /// <summary>
    /// mConfig is replaced even when the new version is not newer. Example: cached 3 and fetched 3
    /// updates mConfig but leaves PlayerPrefs untouched.
    /// </summary>
    private void updateConfig(int old_version, string strText, Config config) {
        mConfig = config;
        if (config.version > old_version) { // update local
            PlayerPrefs.SetInt(KEY_VERSION, config.version);
            PlayerPrefs.SetString(KEY_TEXT, strText);
        }
    }

    private void loadLocalConfig() {
        try {
            int curVersion = PlayerPrefs.GetInt(KEY_VERSION, -1);
            string strText;
            // With nothing cached, the text comes from the Resources asset "local".
            if (curVersion == -1) {
                TextAsset text = Resources.Load("local") as TextAsset;
                strText = text.text;
            } else {
                strText = PlayerPrefs.GetString(KEY_TEXT);
            }
            Config cfg = JsonMapper.ToObject<Config>(strText);
            // curVersion is -1 for the bundled text, so that text is cached whenever its version
            // is above -1.
            updateConfig(curVersion, strText, cfg);
            Debug.Log("loadLocalConfig version:" + curVersion);
            handleConfig();
        } catch (JsonException e) {
            Debug.Log("loadLocalConfig exception:" + e.ToString());
        }
        
    }

    private IEnumerator loadNetworkConfig() {
        WWW w = new WWW(mCfgUrl);
        while (!w.isDone) {
            yield return new WaitForEndOfFrame();
        }
        // After a download error the local path supplies the config instead, and this coroutine
        // stops.
        if (w.error != null) {
            Debug.LogError(w.error);
            w.Dispose();
            loadLocalConfig();
            yield break;
        }

        try {
            Config cfg = JsonMapper.ToObject<Config>(w.text);
            int old_version = PlayerPrefs.GetInt(KEY_VERSION, -1);
            updateConfig(old_version, w.text, cfg);
            Debug.Log("loadNetworkConfig version:" + cfg.version);
            handleConfig();
        } catch (JsonException e) {
            Debug.Log("loadNetworkConfig exception:" + e.ToString());
        }
        w.Dispose();
    }

    private void handleConfig() {
        parseConfigs();
        // Weighted pick. The int overload of Random.Range excludes its max.
        // Example: weights 2 and 3 give a total of 5 and a roll of 0..4. A roll of 0..1 lands on
        // the first game and 2..4 on the second. An empty list always rolls 0 and matches nothing.
        int weight = 0;
        foreach (Game game in mConfig.games) {
            weight += game.weight;
        }

        int maxValue = Random.Range(0, weight);

        int index = 0;
        foreach (Game game in mConfig.games) {
            index += game.weight;
            if (maxValue < index) {
                PromoteEngine.sInstance.onLoadIconConfig(game.pic_url, game.store_url);
                return;
            }
        }
    }

    private void parseConfigs() {
        // With no configs array, nothing reaches ConfigParserManager, but the game pick still
        // runs.
        if (mConfig.configs == null) {
            return;
        }
        ConfigParserManager.getInstance().parseConfig(mConfig);
    }

    /// <summary>
    /// Filled by LitJson from one entry of the "games" array. handleConfig uses only weight,
    /// pic_url and store_url.
    /// </summary>
    public class Game {
        public int type;
        public string name;
        public string pic_url;
        public string store_url;
        public int weight;

        public string toString() {
            return "type:" + type + " name:" + name + " pic:" + pic_url.Substring(0,2)
                + " store:" + store_url.Substring(0,2) + " weight:" + weight;   
        }
    }

    public class CommonCfg {
        public string key;
        public string value;

        public string toString() {
            return "key:" + key + " value:" + value;
        }
    }

    /// <summary>
    /// The root of the config JSON.
    /// </summary>
    public class Config {
        public int version;
        public Game[] games;
        public CommonCfg[] configs;

    }
}
