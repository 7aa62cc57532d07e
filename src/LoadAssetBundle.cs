using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes, prefabs and sprites from the asset bundles named by the tags in TagAssetBundle,
/// through AssetBundleManager. Its object is created on first use and kept across scene loads,
/// so the loads finish while the scene changes.
/// </summary>
public class LoadAssetBundle : MonoBehaviour
{
    private static LoadAssetBundle _instance;

    private readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    private string initSceneTag;
    private string initSceneName;
    private string initBundleUrl;
    private bool initialized;

    public static LoadAssetBundle instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("LoadAssetBundle");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<LoadAssetBundle>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Names the first scene to load and where the bundles come from; InitBundle does the load.
    /// </summary>
    public void SetBundleInitData(string sceneTag, string sceneName, string bundleUrl)
    {
        initSceneTag = sceneTag;
        initSceneName = sceneName;
        initBundleUrl = bundleUrl;
    }

    /// <summary>
    /// Sets up AssetBundleManager from the bundle URL, then loads the scene given to
    /// SetBundleInitData. The work runs on this object, so it goes on when the caller's scene is
    /// unloaded.
    /// </summary>
    public IEnumerator InitBundle()
    {
        yield return StartCoroutine(Init(initSceneTag, initSceneName, initBundleUrl));
    }

    private IEnumerator Init(string sceneTag, string sceneName, string bundleUrl)
    {
        if (!string.IsNullOrEmpty(bundleUrl))
        {
            AssetBundleManager.BaseDownloadingURL = bundleUrl;
        }
        if (!initialized)
        {
            initialized = true;
            yield return AssetBundleManager.Initialize();
        }
        yield return LoadSceneRoutine(sceneTag, sceneName, null, 0f);
    }

    /// <summary>
    /// After delay seconds, opens the scene's bundle and loads the scene; onLoaded runs once the
    /// new scene is in place.
    /// </summary>
    public static void LoadScene(string bundleTag, string sceneName, Action onLoaded, float delay = 0)
    {
        instance.StartCoroutine(instance.LoadSceneRoutine(bundleTag, sceneName, onLoaded, delay));
    }

    private IEnumerator LoadSceneRoutine(string bundleTag, string sceneName, Action onLoaded, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        AssetBundleManager.LoadAssetBundle(bundleTag);
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        if (operation == null)
        {
            Debug.LogError("LoadAssetBundle: scene " + sceneName + " could not be loaded");
            yield break;
        }
        yield return operation;
        if (operation.isDone && onLoaded != null)
        {
            onLoaded();
        }
    }

    /// <summary>
    /// Loads the prefab from the bundle and hands a new copy of it to onLoaded. When the prefab
    /// is missing, onError runs, or (without onError) onLoaded gets null.
    /// </summary>
    public static void LoadPrefab(string bundleTag, string prefabName, Action<GameObject> onLoaded, Action onError = null)
    {
        instance.StartCoroutine(instance.LoadPrefabRoutine(bundleTag, prefabName, onLoaded, onError));
    }

    private IEnumerator LoadPrefabRoutine(string bundleTag, string prefabName, Action<GameObject> onLoaded, Action onError)
    {
        // As with a real bundle, the asset arrives on a later frame, never inside the call.
        yield return null;
        AssetBundleLoadAssetOperation operation = AssetBundleManager.LoadAssetAsync(bundleTag, prefabName, typeof(GameObject));
        yield return operation;
        GameObject prefab = operation.GetAsset<GameObject>();
        if (prefab == null)
        {
            Debug.LogError("LoadAssetBundle: prefab " + bundleTag + "/" + prefabName + " not found");
            if (onError != null)
                onError();
            else if (onLoaded != null)
                onLoaded(null);
            yield break;
        }
        GameObject go = Instantiate(prefab);
        go.name = prefabName;
        if (onLoaded != null)
            onLoaded(go);
    }

    /// <summary>
    /// Loads the sprite of the atlas from the bundle (each sprite once) and hands it to onLoaded;
    /// null when it is missing.
    /// </summary>
    public static void LoadSpriteToAtlas(string bundleTag, string atlasName, string spriteName, Action<Sprite> onLoaded)
    {
        instance.StartCoroutine(instance.LoadSpriteRoutine(bundleTag, atlasName, spriteName, onLoaded));
    }

    private IEnumerator LoadSpriteRoutine(string bundleTag, string atlasName, string spriteName, Action<Sprite> onLoaded)
    {
        string key = bundleTag + "/" + atlasName + "/" + spriteName;
        Sprite sprite;
        yield return null;
        if (!sprites.TryGetValue(key, out sprite) || sprite == null)
        {
            AssetBundleLoadAssetOperation operation = AssetBundleManager.LoadAssetAsync(bundleTag, spriteName, typeof(Sprite));
            yield return operation;
            sprite = operation.GetAsset<Sprite>();
            if (sprite != null)
                sprites[key] = sprite;
        }
        if (onLoaded != null)
            onLoaded(sprite);
    }
}
