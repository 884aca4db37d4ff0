/*
 * Loads promotion entries for banners. Start makes an Ads folder under persistentDataPath and runs
 * a connectivity test. If the test succeeds, GetAllData fetches a JSON array from a web service
 * within 60 seconds and fills four parallel arrays (image name, image link, Android link, iOS
 * link) plus a _Photos array of the same length. DownloadAllImageIfNeed then fills _Photos entry
 * by entry, from a cached .jpg when one exists and otherwise by downloading and saving it. Entries
 * that fail or are skipped keep a null photo, which MyAd checks before showing a banner.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class MyPromotion : MonoBehaviour {

    public Sprite[] _Photos;

    /// <summary>
    /// Replaced by arrays sized to the JSON reply once data arrives.
    /// </summary>
    public string[] _IMGName = new string[25];
    public string[] _IMGLink = new string[25];
    public string[] _lAndroid = new string[25];
    public string[] _lIOS = new string[25];

    const string webServiceUrl = "https://script.google.com/macros/s/YOUR_SCRIPT_ID/exec" + "?action=" + "GetMyAd" + "&self=";
    const string mySelf = "btsworld";
    const float maxWaitTime = 60.0f;

    const int orgX = 480;
    const int orgY = 160;

    string saveFolder;

    /// <summary>
    /// Set only after the connectivity test succeeds; once true, Start skips the whole setup.
    /// </summary>
    public bool imInited;

	void Start () {
        if (!imInited){
            //check and creat a folder to store images
            saveFolder = Application.persistentDataPath + "/Ads/";
            if (!System.IO.Directory.Exists(saveFolder))
            {
                System.IO.Directory.CreateDirectory(saveFolder);
            }

            StartCoroutine(LetCheckTheConnection());
        }
    }

    IEnumerator LetCheckTheConnection() {
        // Any reply without an error counts as being online. A failure ends here and leaves the
        // arrays untouched.
        WWW www = new WWW("http://google.com");
        yield return www;

        if (www.error == null) {
            imInited = true;
            StartCoroutine( GetAllData() );
        }
    }

    IEnumerator GetAllData() {
        bool haveError = false;

        string connectionString = webServiceUrl + mySelf;
        // The deadline uses Time.time and so counts scaled game time; the loop below gives up
        // after 60 seconds.
        float endWait = Time.time + maxWaitTime;

        // Start download and wait for it to complete.
        WWW www = new WWW(connectionString);
        while (!www.isDone) 
        {
            if (Time.time >= endWait) {
                haveError = true;
                break;
            }

            yield return null; 
        }

        // Check if download succeeded.
        if (!www.isDone || !String.IsNullOrEmpty(www.error)) { 
            // An unfinished or failed request ends the coroutine without changing the arrays.
            haveError = true;
            yield break;            
        }

        if (!haveError) {
            string jsonString = www.text;
            JsonData[] d;

            try {
                // A reply that does not parse as a JSON array ends the coroutine quietly.
                d = JsonMapper.ToObject<JsonData[]>(jsonString);
            } catch {
                yield break;
            }

            if (d != null) {
                _IMGName = new String[d.Length];
                _IMGLink = new String[d.Length];
                _lAndroid = new String[d.Length];
                _lIOS = new String[d.Length];
                _Photos = new Sprite[d.Length];

                for (int i = 0; i < d.Length; i++) {
                    // Each element is read for its ImageName, ImageLink, Android and iOS fields,
                    // cast to strings.
                    _IMGName[i] = (String)d[i]["ImageName"];
                    _IMGLink[i] = (String)d[i]["ImageLink"];
                    _lAndroid[i] = (String)d[i]["Android"];
                    _lIOS[i] = (String)d[i]["iOS"];
                }

                StartCoroutine(DownloadAllImageIfNeed());
            }
        }
    }

    IEnumerator DownloadAllImageIfNeed()
    {
        for (int i = 0; i < _IMGLink.Length; i++) {
            // The cache file is the image name plus .jpg inside saveFolder.
            string thePath = saveFolder + _IMGName[i] + ".jpg";

            // Resolves both paths and skips any entry whose name would put the file outside
            // saveFolder, such as one containing "../".
            if (!IsInsideSaveFolder(thePath))
            {
                continue;
            }

            if (System.IO.File.Exists(thePath))
            {
                //read from disk
                byte[] bytes = System.IO.File.ReadAllBytes(thePath);

                // The starting size is replaced by LoadImage with the image's own dimensions.
                Texture2D grpTexture = new Texture2D(orgX, orgY, TextureFormat.ARGB32, false);
                grpTexture.filterMode = FilterMode.Trilinear;

                grpTexture.LoadImage(bytes);

                Rect grpRect = new Rect(0, 0, grpTexture.width, grpTexture.height);
                _Photos[i] = Sprite.Create(grpTexture, grpRect, new Vector2(0.5f, 0.5f));

                // Waits a frame between disk loads to spread the work out.
                yield return new WaitForEndOfFrame();
            }
            else
            {
                //download and save back to disk
                WWW _Connection = new WWW(_IMGLink[i]);
                yield return _Connection;

                // A failed download writes nothing and leaves the photo null, so the next run
                // tries that entry again.
                if (_Connection.error == null && _Connection.bytes != null)
                {
                    System.IO.File.WriteAllBytes(thePath, _Connection.bytes);

                    Rect grpRect = new Rect(0, 0, _Connection.texture.width, _Connection.texture.height);
                    _Photos[i] = Sprite.Create(_Connection.texture, grpRect, new Vector2(0.5f, 0.5f));
                }
            }
        }
    }

    private bool IsInsideSaveFolder(string path)
    {
        try {
            // The base gets exactly one trailing separator, so a sibling folder such as "Ads2"
            // fails the prefix test.
            string baseFull = System.IO.Path.GetFullPath(saveFolder)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.Ordinal);
        } catch {
            // Any error while resolving a path counts as outside the folder.
            return false;
        }
    }
}
