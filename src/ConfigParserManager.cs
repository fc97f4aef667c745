/*
 * Shared string-keyed config table: initConfigTable seeds the expected keys with empty strings,
 * parseConfig fills or extends it from a Config, and getValue reads entries back.
 */
using System;
using System.Collections;
using static ConfigEngine;
using UnityEngine;

public class ConfigParserManager : MonoBehaviour
{
    private static ConfigParserManager sInstance;

    private ConfigParserManager() 
    { 
    }

    public static ConfigParserManager getInstance()
    {
        if (ReferenceEquals(sInstance, null))
        {
            sInstance = new ConfigParserManager();
        }
        return sInstance;
    }

    private Hashtable configTable = new Hashtable();

    public void initConfigTable(String[] configKeys)
    {
        configTable.Clear();

        foreach (String k in configKeys)
        {
            // Hashtable.Add throws ArgumentException if configKeys repeats a key.
            configTable.Add(k, String.Empty);
        }
    }

    public void parseConfig(Config config)
    {
        foreach (CommonCfg cfg in config.configs)
        {
            if (configTable.ContainsKey(cfg.key))
            {
                // A later entry with the same key overwrites an earlier one.
                configTable[cfg.key] = cfg.value;
            }
            else
            {
                configTable.Add(cfg.key, cfg.value);
            }
        }
    }

    public object getValue(String key)
    {
        if(configTable.ContainsKey(key))
        {
            return configTable[key];
        }
		// Null means the key was never seeded or parsed, while a seeded but unparsed key yields
		// String.Empty.
		return null;
    }
}
