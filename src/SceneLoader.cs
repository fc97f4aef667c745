/*
 * Coroutine helper that loads a scene by name and then yields once. A null or empty name ends the
 * coroutine without loading anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景加载
/// </summary>
public class SceneLoader
{
    /// <summary>
    /// 异步传入场景名称加载场景
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    public static IEnumerator LoadSceneAsync(string sceneName)
    {
        if (!String.IsNullOrEmpty(sceneName))
        {
            SceneManager.LoadScene(sceneName);
            yield return 0;
        }

    }
}
