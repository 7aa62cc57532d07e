/*
 * Loads sprites into UI Image components, either from remote URLs with a disk cache or from an
 * avatar atlas. Both URL loaders name the cache file after the Base64 of the URL's UTF-8 bytes and
 * place it one level above Application.persistentDataPath. A cache hit is decoded at once, and a
 * miss is fetched with WWW, shown, then saved. HTTPLoadImage falls back to atlas avatar 00, while
 * LoadImageFromURLOrCache reports failure by passing null to its callback. Every loader is a
 * coroutine, so nothing happens until it is iterated, for example by StartCoroutine.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using Facebook.Unity;
using AssetBundles;
using UnityEngine.UI;
using UnityEngine.Events;

public class ImageLoader
{

    public delegate void OnFinishCallback(Sprite sprite);

    /// <summary>
    /// Only URLs containing "facebook" or "twitter" take the download and cache path. Any other
    /// value, including null or empty, is treated as an avatar number.
    /// </summary>
    public static IEnumerator HTTPLoadImage(Image image, string imageUrl, OnFinishCallback finishCallback = null)
    {
        if (!string.IsNullOrEmpty(imageUrl) && (imageUrl.Contains("facebook") || imageUrl.Contains("twitter")))
        {
            byte[] bytesToEncode = Encoding.UTF8.GetBytes(imageUrl);
            string encodedText = Convert.ToBase64String(bytesToEncode);

            // Base64 makes any URL usable as a file name stem. The same URL always maps to the
            // same file, which is what lets a later call find the cache.
            string filePath = string.Format("{0}/../{1}.png", Application.persistentDataPath, encodedText);
            if (File.Exists(filePath))
            {
                try
                {
                    byte[] data = File.ReadAllBytes(filePath);
                    // The 4x4 size is only a starting size, because LoadImage resizes the texture
                    // to the decoded image. If reading or decoding throws, the exception is
                    // swallowed and neither the image nor the callback is touched.
                    Texture2D tex = new Texture2D(4, 4, TextureFormat.RGB24, false);
                    tex.LoadImage(data);
                    Sprite sprit = ConvertSpireToTexture(tex);
                    if (image != null)
                    {
                        image.sprite = sprit;
                    }
                    if (finishCallback != null)
                    {
                        finishCallback(sprit);
                    }
                }
                catch (Exception whatever)
                {
                }
            }
            else
            {
                Texture2D tex = new Texture2D(4, 4, TextureFormat.RGB24, false);
                using (WWW www = new WWW(imageUrl))
                {
                    // Execution pauses here until the download finishes. On a cache hit the
                    // coroutine never yields at all.
                    yield return www;
                    try
                    {
                        // The sprite is assigned and the callback runs before the cache write. If
                        // the callback throws, the outer catch logs the error and no file is
                        // saved.
                        if (www.isDone && www.error == null)
                        {
                            www.LoadImageIntoTexture(tex);

                            Sprite sprit = ConvertSpireToTexture(tex);
                            if (image != null)
                            {
                                image.sprite = sprit;
                            }
                            if (finishCallback != null)
                            {
                                finishCallback(sprit);
                            }
                            try
                            {
                                byte[] bytes = tex.EncodeToPNG();
                                File.WriteAllBytes(filePath, bytes);
                            }
                            catch (Exception ex)
                            {
                                // If PNG encoding or writing throws, JPG bytes are written under
                                // the same .png path, and a second failure is ignored.
                                try
                                {
                                    byte[] bytes = tex.EncodeToJPG();
                                    File.WriteAllBytes(filePath, bytes);
                                }
                                catch (Exception ex1)
                                {
                                }
                            }
                        }
                        else
                        {
                            // On a download error, the default atlas avatar is requested in place
                            // of the remote image.
                            LoadAssetBundle.LoadSpriteToAtlas(TagAssetBundle.Tag_UI.TAG_UI_HOME, TagAssetBundle.AtlasName.AVATAR_ATLAS, "img_avatar_00",
                                delegate (Sprite sprite)
                                {
                                    if (image != null)
                                    {
                                        image.sprite = sprite;
                                    }
                                    if (finishCallback != null)
                                    {
                                        finishCallback(sprite);
                                    }
                                });
                            // The image is activated right after the atlas request is made,
                            // without waiting for the sprite callback.
                            if (image != null)
                            {
                                image.gameObject.SetActive(true);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError("ImageLoader " + ex.Message);
                    }
                }
            }
            yield break;
        }//end facebook .... else
        try
        {
            // With a null image, nothing in this branch runs, so the callback is never invoked for
            // atlas avatars.
            if (image != null)
            {
                int id = -1;
                if (int.TryParse(imageUrl, out id))
                {
                    // Numbers below 10 get a leading zero so they match the atlas names: 7 becomes
                    // "img_avatar_07", while 12 stays "img_avatar_12".
                    string id_str = id < 10 ? "0" + id : id + "";
                    LoadAssetBundle.LoadSpriteToAtlas(TagAssetBundle.Tag_UI.TAG_UI_HOME, TagAssetBundle.AtlasName.AVATAR_ATLAS, "img_avatar_" + id_str,
                        delegate (Sprite sprite)
                        {
                            if (image != null)
                            {
                                image.sprite = sprite;
                            }
                            if (finishCallback != null)
                            {
                                finishCallback(sprite);
                            }
                        });
                }
                else
                {
                    // Text that does not parse as an integer, such as an unrecognized URL or an
                    // empty string, gets avatar 00.
                    LoadAssetBundle.LoadSpriteToAtlas(TagAssetBundle.Tag_UI.TAG_UI_HOME, TagAssetBundle.AtlasName.AVATAR_ATLAS, "img_avatar_00",
                        delegate (Sprite sprite)
                        {
                            if (image != null)
                            {
                                image.sprite = sprite;
                            }
                            if (finishCallback != null)
                            {
                                finishCallback(sprite);
                            }
                        });
                }
                image.gameObject.SetActive(true);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("EXCEPTION: " + ex.Message + " - " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Wraps the whole texture in a sprite with a centered pivot.
    /// </summary>
    private static Sprite ConvertSpireToTexture(Texture2D text)
    {
        return Sprite.Create(text, new Rect(0, 0, text.width, text.height), new Vector2(0.5f, 0.5f));
    }

    //Load Captcha
    public static IEnumerator LoadCapcha(Image imgCaptcha, string url)
    {
        // A null or empty URL skips the request, and the coroutine just yields once and ends.
        if (!string.IsNullOrEmpty(url))
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                if (imgCaptcha != null)
                {
                    // The sprite rectangle is fixed at 150x80 from the texture's bottom-left
                    // corner, with a bottom-left pivot, whatever size the downloaded image has.
                    imgCaptcha.sprite = Sprite.Create((Texture2D)www.texture, new Rect(0, 0, 150, 80), Vector2.zero);
                }
            }
            else
            {
                Debug.LogError("LoadCapcha ERROR:: " + www.error);
            }
        }
        yield return null;
    }
    /// <summary>
    /// Works for any URL, unlike HTTPLoadImage. On a read error, a download error or an exception,
    /// the callback receives null and nothing is assigned to the image.
    /// </summary>
    public static IEnumerator LoadImageFromURLOrCache(string imageUrl, Image intoImage, Action<Sprite> finishCallback = null)
    {
        // Uses the same naming as HTTPLoadImage, so both methods share one cache file per URL.
        byte[] bytesToEncode = Encoding.UTF8.GetBytes(imageUrl);
        string encodedText = Convert.ToBase64String(bytesToEncode);

        string filePath = string.Format("{0}/../{1}.png", Application.persistentDataPath, encodedText);
        if (File.Exists(filePath))
        {
            try
            {
                byte[] data = File.ReadAllBytes(filePath);
                Texture2D tex = new Texture2D(4, 4, TextureFormat.RGB24, false);
                tex.LoadImage(data);
                Sprite sprit = ConvertSpireToTexture(tex);
                if (intoImage != null)
                {
                    intoImage.sprite = sprit;
                }
                if (finishCallback != null)
                {
                    finishCallback(sprit);
                }
            }
            catch (Exception whatever)
            {
                if (finishCallback != null)
                {
                    finishCallback(null);
                }
            }
        }
        else
        {
            Texture2D tex = new Texture2D(4, 4, TextureFormat.RGB24, false);
            using (WWW www = new WWW(imageUrl))
            {
                yield return www;
                try
                {
                    // A non-null error string counts as failure even after the request completes.
                    if (www.isDone && www.error == null)
                    {
                        www.LoadImageIntoTexture(tex);

                        Sprite sprit = ConvertSpireToTexture(tex);
                        if (intoImage != null)
                        {
                            intoImage.sprite = sprit;
                        }
                        if (finishCallback != null)
                        {
                            finishCallback(sprit);
                        }
                        try
                        {
                            byte[] bytes = tex.EncodeToPNG();
                            File.WriteAllBytes(filePath, bytes);
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                byte[] bytes = tex.EncodeToJPG();
                                File.WriteAllBytes(filePath, bytes);
                            }
                            catch (Exception ex1)
                            {
                            }
                        }
                    }
                    else
                    {
                        if (finishCallback != null)
                        {
                            finishCallback(null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from decoding, assigning the sprite or the callback itself end up
                    // here. In that case the callback can run a second time, now with null.
                    if (finishCallback != null)
                    {
                        finishCallback(null);
                    }
                    Debug.LogError("ImageLoader " + ex.Message);
                }
            }
        }
    }// end LoadImageFromURLOrCache
}
