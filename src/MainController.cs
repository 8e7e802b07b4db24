/*
 * Keeps a single instance that navigates between additively loaded scenes, each fronted by a
 * BaseSceneController registered by name. NavigateTo either loads an unknown scene and waits for
 * OnNavigated to register it, or reactivates a known one; both paths hide the current scene unless
 * it is Forever or the new one is a popup, then call OnView and OnFocus and update CurrentScene
 * and PreviousScene. Awake loads the shared model from storage, and pausing saves it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityFramework.Controllers;
using UnityFramework.Utilites;

/// <summary>
/// 系统主控制器，应显示附加在物体上。
/// </summary>
public class MainController : MonoBehaviour
{
    /// <summary>
    /// 系统主控制器。
    /// </summary>
    public static MainController Instance { get; private set; }

    /// <summary>
    /// True from Awake until the first OnApplicationPause, which is skipped.
    /// </summary>
    private static bool _startup;

    /// <summary>
    /// 已经加载的场景。
    /// </summary>
    private readonly Dictionary<string, BaseSceneController> _loadedScene;

    /// <summary>
    /// 主摄像机
    /// </summary>
    public Camera MainCamera;

    /// <summary>
    /// 当前所处的场景。
    /// </summary>
    public string CurrentScene;

    /// <summary>
    /// 上一个场景。
    /// </summary>
    public string PreviousScene;

    /// <summary>
    /// 每次运行都会共享的数据模型。
    /// </summary>
    public SharedModel Shared;

    /// <summary>
    /// 瑞士军刀系统。
    /// </summary>
    public Storage Storage;
    
    private bool _isPopup;


    public MainController()
    {
        // Instance is set in the constructor, so a second construction throws before overwriting
        // it.
        if (Instance != null) throw new System.TypeInitializationException(GetType().FullName, new Exception("MainController should have only one instance."));
        
        Instance = this;
        _loadedScene = new Dictionary<string, BaseSceneController>();
    }

    public void NavigateTo(string sceneName, bool popup = false)
    {
        if (!_loadedScene.ContainsKey(sceneName))
        {
            // Kept until OnNavigated, because the loaded scene's controller is only registered
            // there.
            _isPopup = popup;
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }
        else
        {
            _loadedScene[sceneName].transform.SetAsLastSibling();
            _loadedScene[sceneName].IsPopup = popup;
            _loadedScene[sceneName].gameObject.SetActive(true);
            if (_loadedScene.ContainsKey(CurrentScene))
            {
                // A popup leaves the current scene active beneath it; scenes marked Forever are
                // never hidden, nor is the scene being navigated to.
                if (!_loadedScene[CurrentScene].Forever && !popup && CurrentScene != sceneName)
                {
                    _loadedScene[CurrentScene].gameObject.SetActive(false);
                }

                // Returning from a popup only refocuses the scene; e.g. Menu opens Shop as a popup
                // (Menu stays active, Shop gets OnView), then NavigateTo("Menu") hides Shop if it
                // is not Forever and Menu gets only OnFocus.
                if (!_loadedScene[CurrentScene].IsPopup)
                {
                    _loadedScene[sceneName].OnView();
                }
                _loadedScene[sceneName].OnFocus();
            }
            else
            {
                _loadedScene[sceneName].OnView();
                _loadedScene[sceneName].OnFocus();
            }
            PreviousScene = CurrentScene;
            CurrentScene = sceneName;
        }
    }

    public void OnNavigated(string sceneName, BaseSceneController loadedScene)
    {
        // Same hiding rule as NavigateTo, using the popup flag stored when the load began.
        if (_loadedScene.ContainsKey(CurrentScene) && !_loadedScene[CurrentScene].Forever && !_isPopup)
        {
            _loadedScene[CurrentScene].gameObject.SetActive(false);
        }

        loadedScene.IsPopup = _isPopup;
        _loadedScene[sceneName] = loadedScene;
        loadedScene.OnView();
        loadedScene.OnFocus();

        PreviousScene = CurrentScene;
        CurrentScene = sceneName;
    }

    public void GoBack()
    {
        if (!string.IsNullOrEmpty(PreviousScene))
        {
            // Always navigates as non-popup; since NavigateTo swaps the two names, repeated GoBack
            // calls alternate between the same two scenes.
            NavigateTo(PreviousScene);
        }
    }

    /// <summary>
    /// 第一次运行的时候调用。
    /// </summary>
    private void Awake()
    {
        Storage = new Storage("__data");
        Shared = RestoreSharedModel();
        _startup = true;
    }

    /// <summary>
    /// 开始运行游戏。
    /// </summary>
    void Start()
    {
        NavigateTo("GameScene");
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // CurrentScene must be registered here; the Dictionary indexer throws
            // KeyNotFoundException otherwise.
            _loadedScene[CurrentScene].OnBackKeyPressed();
        }
    }

    /// <summary>
    /// 应用程序暂停或恢复时调用。
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (_startup)
        {
            _startup = false;
            return;
        }
        if (!pause)
        {
            if (_loadedScene.ContainsKey(CurrentScene))
            {
                _loadedScene[CurrentScene].OnFocus();
            }
        }
        else
        {
            SaveSharedModel();
        }
    }

    /// <summary>
    /// 恢复共享数据模型。
    /// </summary>
    private SharedModel RestoreSharedModel()
    {
        // A missing stored model yields a new default SharedModel.
        SharedModel sharedModel = Storage.Get<SharedModel>("__SharedModel") ?? new SharedModel();
        return sharedModel;
    }

    /// <summary>
    /// 保存共享数据模型。
    /// </summary>
    public void SaveSharedModel()
    {
        Storage.Set("__SharedModel", Shared);
        Storage.Save();
    }

    public void Delay(System.Action action, float time)
    {
        // The coroutine runs on this object, so it stops if this object is disabled or destroyed
        // before the delay ends.
        StartCoroutine(DoDelayAction(action, time));
    }

    private IEnumerator DoDelayAction(System.Action action, float time)
    {
        yield return new WaitForSeconds(time);
        action();
    }
}
