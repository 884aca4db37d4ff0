/*
 * Runs a stage-based spelling puzzle. Each stage downloads a photo, lays out empty slots for a
 * name and a shuffled set of letter tiles, and checks the slots once every one holds a letter.
 * Tiles are PSItem objects taken from pools that PrepareAPool grows and resets, and
 * AnAvailablePoolItem hands them out by activating the first inactive one. Tapping moves letters
 * between the two sets through ClickOnLetterItem and ClickOnNameItem, while canTap blocks input
 * during loading and checking. A correct name records progress and moves on until stTotal stages
 * are done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using System;

public class PSControl : MonoBehaviour {

    public GameObject _Pregame, _PlayUI, _Complete, _CTNPhoto, _CTNSong, _CTNCha, _PRFLine, _PRFSongItem, _PRFChaItem, _LoadingSign,_EDTGrouping;

    /// <summary>
    /// pickedCount is the number of name slots currently filled; currentStage indexes the parallel
    /// per-stage arrays below.
    /// </summary>
    private int stProgress, currentStage, pickedCount;
    private int stTotal = 10;
    private int _MaxLetterInLine = 8;
    private int _MaxSongNameInLine = 8;

    /// <summary>
    /// _SongNames, _FileSongs and _PhotoLinks are parallel, so index i of each belongs to stage i.
    /// </summary>
    private string[] _SongNames = new string[] { "MAMA", "Danger", "Dead Leaf", "Anpanman", "Love Maze", "Butterfly", "Pied Piper", "Magic Shop", "House Of Cards", "Can You Turn Off Your Phone" };
    private string[] _FileSongs = new string[] { "s54", "s13", "s28", "s75", "s77", "s10", "s69", "s78", "s38", "s30" };

    private string[] _PhotoLinks = new string[] { "https://s15.postimg.cc/94vwc263v/ps0.jpg", "https://s15.postimg.cc/82lptj2q3/ps1.jpg", "https://s15.postimg.cc/mlsuuy3kr/ps2.jpg",
                                                 "https://s15.postimg.cc/b9g9d6pqz/ps3.jpg","https://s15.postimg.cc/v42azbcob/ps4.jpg",
                                                   "https://s15.postimg.cc/ajxh0thhn/ps5.jpg","https://s15.postimg.cc/v42azbs3v/ps6.jpg","https://s15.postimg.cc/70bjb11x7/ps7.jpg",
                                                   "https://s15.postimg.cc/awov6zkbv/ps8.jpg","https://s15.postimg.cc/6j8epc9e3/ps9.jpg"};

    /// <summary>
    /// Downloaded sprites are cached per stage; Start sizes this array to the stage list.
    /// </summary>
    public Sprite[] _sImage;
    public Image thePhoto;

    private float sForItem, sForSongName;
    private string theNameOfSong, nameWithoutSpace;
    /// <summary>
    /// The pools hold reusable tiles and lines, while _ItemNames and _ItemLetters hold the tiles in
    /// use this stage, in slot order.
    /// </summary>
    private GameObject[] _ItemNames, _ItemLetters, _PoolOfName, _PoolOfLetter, _PoolOfLine;

    public CanvasScaler cvScaler;
    public AudioClip[] sFX;

    // Use this for initialization
    void Start() {

        AllContainerHide();

        _sImage = new Sprite[_SongNames.Length];

        // The same fifteen line objects serve both the name container and the letter container.
        _PoolOfLine = PrepareAPool(_PoolOfLine, 15, _PRFLine);

        ResizeStuffs();

        // Reads saved progress for level 5; the same id is used later when stages and the level
        // are recorded.
        stProgress = MyUtils.GetProgressOfTheLevel(5);

        _Pregame.SetActive(true);
        // Gives the pregame panel this object so that stage buttons can reach PickAStage.
        _Pregame.GetComponent<LevelPregame>().lvControl = this.gameObject;
        _Pregame.GetComponent<LevelPregame>().ShowPregame(stTotal, stProgress);

    }

    /// <summary>
    /// True only while the player may tap tiles; it is false during a download and while a full
    /// answer is being checked.
    /// </summary>
    bool canTap;

    /// <summary>
    /// Reached by name through SendMessage, so it needs no public access.
    /// </summary>
    void PickAStage(int sID) {

        currentStage = sID;
        _Pregame.SetActive(false);
        PlayAStage();

    }


    public void PlayAStage() {

        pickedCount = 0;

        theNameOfSong = _SongNames[currentStage];
        // Spaces are removed and letters are upper-cased, so a 10-character name with one space
        // yields 9 slots and 9 letter tiles.
        nameWithoutSpace = theNameOfSong.Replace(" ", string.Empty).ToUpper();

        // Stage 5 fits more tiles per name line, which shrinks each name tile, and the value stays
        // 9 for any later stage.
        if (currentStage == 5) {
            _MaxSongNameInLine = 9;
            ResizeStuffs();
        }

        _CTNSong.SetActive(false);
        _CTNCha.SetActive(false);

        _LoadingSign.SetActive(true);

        StartCoroutine(LoadThePhoto());

    }

    IEnumerator LoadThePhoto() {

        //Load from online
        if (_sImage[currentStage] != null) {

            thePhoto.sprite = _sImage[currentStage];

        } else {

            using WWW _SConnection = new WWW(_PhotoLinks[currentStage]);

            // Yielding the request suspends the coroutine until the download finishes or fails.
            yield return _SConnection;

            if (_SConnection.error != null) {

                // The alert's completion callback receives the index of the pressed button, which
                // ErrorWhenDownload handles.
                var _AlertPopup = NativeUI.ShowTwoButtonAlert("Connection Error", "Fail to load photo. Please make sure you have internet connection.", "Try again", "Quit");

                _AlertPopup.OnComplete += ErrorWhenDownload;

            } else {

                Rect spriteRect = new Rect(0, 0, _SConnection.texture.width, _SConnection.texture.height);

                // The sprite covers the whole texture, with its pivot at the centre.
                _sImage[currentStage] = Sprite.Create(_SConnection.texture, spriteRect, new Vector2(0.5f, 0.5f));

                thePhoto.sprite = _sImage[currentStage];

                // Name slots are laid out before letter tiles; both read nameWithoutSpace and the
                // tile sizes set by ResizeStuffs.
                SetUpSongName();
                SetUpLetter();

                _PlayUI.SetActive(true);
                _LoadingSign.SetActive(false);

                canTap = true;

            }

        }
    }
    void ErrorWhenDownload(int buttonIndex) {
        switch (buttonIndex) {
            case 0: {

                    // Retrying restarts the whole download for the same currentStage.
                    StartCoroutine(LoadThePhoto());

                    break;

                }
            case 1: {

                    MyUtils.toHome();

                    break;

                }

        }

    }


    private void SetUpSongName() {

        // The pool grows to at least one tile per letter, and all its tiles are deactivated before
        // layout.
        _PoolOfName = PrepareAPool(_PoolOfName, nameWithoutSpace.Length, _PRFSongItem);

        _ItemNames = new GameObject[nameWithoutSpace.Length];

        int m = 0;

        // The name is wrapped on spaces at _MaxLetterInLine characters per line.
        string nameInLine = ResolveTextSize(theNameOfSong, _MaxLetterInLine);

        MyUtils._DebugOnEditor("Song nameInLine = " + nameInLine);

        string[] _ArrWords = nameInLine.Split('\n');

        // The container gets one extra tile height of room beyond the lines themselves.
        float height = (_ArrWords.Length + 1) * sForSongName;

        _CTNSong.GetComponent<RectTransform>().sizeDelta = new Vector2(_CTNSong.GetComponent<RectTransform>().sizeDelta.x, height);

        for (int i = 0; i < _ArrWords.Length; i++) {

            GameObject line = AnAvailablePoolItem(_PoolOfLine);
            line.transform.SetParent(_CTNSong.transform, false);
            // Width counts every character of the line, spaces included, at 1.1 tile widths each.
            float lineW = _ArrWords[i].Length * sForSongName * 1.1f;
            RectTransform rctLine = line.GetComponent<RectTransform>();
            rctLine.sizeDelta = new Vector2(lineW, sForSongName * 1.1f);
            rctLine.anchoredPosition = new Vector2(0f, 0f - (i + 0.5f) * sForSongName * 1.1f);

            float startX = 0f;

            string[] words = _ArrWords[i].Split(' ');

            for (int j = 0; j < words.Length; j++) {

                for (int k = 0; k < words[j].Length; k++) {

                    GameObject go = AnAvailablePoolItem(_PoolOfName);
                    go.transform.SetParent(line.transform, false);
                    // The slot's expected letter is kept only in its object name; its visible text
                    // starts empty and is filled by the player.
                    go.name = words[j].Substring(k, 1);
                    go.GetComponent<PSItem>().myCha.text = string.Empty;
                    go.GetComponent<PSItem>().pControl = this.GetComponent<PSControl>();
                    go.GetComponent<RectTransform>().sizeDelta = new Vector2(sForSongName, sForSongName);
                    go.GetComponent<RectTransform>().anchoredPosition = new Vector2(startX, 0f);
                    startX += sForSongName * 1.1f;

                    // After a word's last letter an extra step leaves a one-tile gap before the
                    // next word.
                    if (k >= (words[j].Length - 1)) {

                        startX += sForSongName * 1.1f;

                    }

                    // m runs across all lines and words, so _ItemNames follows the letter order of
                    // nameWithoutSpace.
                    _ItemNames[m] = go;

                    m++;

                }

            }
        }

        _CTNSong.SetActive(true);

    }

    private void SetUpLetter() {

        _PoolOfLetter = PrepareAPool(_PoolOfLetter, nameWithoutSpace.Length, _PRFChaItem);

        _ItemLetters = new GameObject[nameWithoutSpace.Length];

        int m = 0;

        // This is ceiling division: 9 letters at 8 per row give (8/8)+1 = 2 rows.
        int rowNumber = (_ItemLetters.Length - 1) / _MaxLetterInLine + 1;

        float height = (rowNumber + 1) * sForItem;

        _CTNCha.GetComponent<RectTransform>().sizeDelta = new Vector2(_CTNCha.GetComponent<RectTransform>().sizeDelta.x, height);

        // Indexes from RandomizeGlobal choose which letter of the name each tile shows.
        int[] crInt = RandomizeGlobal.CreatAnSimpleIntArray(_ItemLetters.Length);
        crInt = RandomizeGlobal.ShuffleInt(crInt);


        string[] NameInLetter = new string[_ItemLetters.Length];
        for (int i = 0; i < NameInLetter.Length; i++) {

            NameInLetter[i] = nameWithoutSpace.Substring(crInt[i], 1);
        }


        for (int i = 0; i < rowNumber; i++) {

            //number of letters for each line
            int letNumber = 0;

            // Every row but the last is full, and the last takes the remainder, so 9 letters give
            // rows of 8 and 1.
            if (rowNumber > (i + 1)) {
                letNumber = _MaxLetterInLine;
            } else if (rowNumber == 0) {

                letNumber = _ItemLetters.Length;

            } else {

                letNumber = _ItemLetters.Length - i * _MaxLetterInLine;
            }

            GameObject line = AnAvailablePoolItem(_PoolOfLine);
            line.transform.SetParent(_CTNCha.transform, false);
            float lineW = letNumber * sForItem * 1.1f;
            RectTransform rctLine = line.GetComponent<RectTransform>();
            rctLine.sizeDelta = new Vector2(lineW, sForItem * 1.1f);
            // Rows use the same downward stacking as the name lines, with the letter tile size.
            rctLine.anchoredPosition = new Vector2(0f, 0f - (i + 0.5f) * sForItem * 1.1f);

            float startX = 0f;

            for (int j = 0; j < letNumber; j++) {

                GameObject go = AnAvailablePoolItem(_PoolOfLetter);
                go.transform.SetParent(line.transform, false);
                go.GetComponent<PSItem>().pControl = this.GetComponent<PSControl>();
                go.GetComponent<RectTransform>().sizeDelta = new Vector2(sForItem, sForItem);
                go.GetComponent<RectTransform>().anchoredPosition = new Vector2(startX, 0f);
                startX += sForItem * 1.1f;

                _ItemLetters[m] = go;
                // Tiles take the shuffled letters in order, row by row.
                go.GetComponent<PSItem>().myCha.text = NameInLetter[m];

                m++;

            }

        }

        _CTNCha.SetActive(true);

    }

    /// <summary>
    /// Greedy word wrap: a word joins the current line while the line stays within lineLength
    /// characters; otherwise the line is closed and the word starts a new one. For "ONE TWO" at 5,
    /// " ONE" (4) is kept, but " ONE TWO" (8) is too long, so " ONE\n" is closed and "TWO" starts a
    /// new line, giving " ONE\nTWO" and then "ONE\nTWO".
    /// </summary>
    string ResolveTextSize(string input, int lineLength) {

        // Split our string into chunks
        string[] words = input.Split(" "[0]);

        // Prepare new string
        string result = string.Empty;
        string line = string.Empty;

        // for each all words        
        foreach (string s in words) {
            // Append current word into line
            string temp = line + " " + s;

            // If line length is bigger than lineLength
            if (temp.Length > lineLength) {

                // Append current line into result
                result += line + "\n";

                // Remain word append into new line
                line = s;
            }
            // Else append word into line
            else {
                // Because line starts empty, the first word gets a leading space, or the result
                // gets a leading newline if that word alone is too long; the final Substring drops
                // that first character.
                line = temp;
            }
        }

        // Append last line into result   
        result += line;

        // Remove first " " char
        return result.Substring(1, result.Length - 1);
    }

    /// <summary>
    /// Returns a pool of at least _NeedAmount objects. Existing objects are kept and missing ones
    /// are instantiated from the prefab under _EDTGrouping, and then all are deactivated; a pool
    /// already large enough comes back as the same array.
    /// </summary>
    GameObject[] PrepareAPool(GameObject[] thePool, int _NeedAmount, GameObject thePRF) {

        GameObject[] _NewPool = thePool;

        bool needAdd = false;
        int poolLength = 0;

        if (thePool == null) {

            needAdd = true;

        } else if (thePool.Length < _NeedAmount) {

            needAdd = true;
            // For a null pool, poolLength stays 0 and the whole new array is filled with fresh
            // objects.
            poolLength = thePool.Length;

        }

        if (needAdd) {

            _NewPool = new GameObject[_NeedAmount];

            if (thePool != null) {

                for (int i = 0; i < poolLength; i++) {

                    _NewPool[i] = thePool[i];

                }
            }

            for (int i = poolLength; i < _NeedAmount; i++) {

                _NewPool[i] = Instantiate(thePRF);
                _NewPool[i].transform.SetParent(_EDTGrouping.transform, false);

            }
        }

        // Deactivating every object marks all of them as free for AnAvailablePoolItem.
        foreach (GameObject g1 in _NewPool) {

            g1.SetActive(false);
        }

        return _NewPool;

    }

    /// <summary>
    /// Activates and returns the first inactive object, or returns null when every object is in
    /// use.
    /// </summary>
    GameObject AnAvailablePoolItem(GameObject[] thePool) {

        GameObject _ItemPool = null;

        for (int i = 0; i < thePool.Length; i++) {

            if (!thePool[i].activeSelf) {

                _ItemPool = thePool[i];
                _ItemPool.SetActive(true);

                break;

            }
        }

        return _ItemPool;

    }


    public void ClickOnNameItem(string pickLetter) {

        // Runs only when at least one slot holds a letter; pickedCount drops by one for the letter
        // sent back.
        if (canTap && pickedCount > 0) {

            pickedCount--;

            for (int i = 0; i < _ItemLetters.Length; i++) {

                // A hidden letter tile is one that has already been picked, so the first hidden
                // one is revived showing the returned letter.
                if (!_ItemLetters[i].activeSelf) {

                    _ItemLetters[i].GetComponent<PSItem>().myCha.text = pickLetter;
                    _ItemLetters[i].SetActive(true);

                    GetComponent<AudioSource>().clip = sFX[0];
                    GetComponent<AudioSource>().Play();

                    break;

                }
            }
        }
    }
    public void ClickOnLetterItem(string pickLetter) {

        if (canTap) {

            // Blocks further taps until this pick is placed and, if it fills the last slot,
            // checked.
            canTap = false;

            for (int i = 0; i < _ItemNames.Length; i++) {

                string itemName = _ItemNames[i].GetComponent<PSItem>().myCha.text;

                // Letters fill the first empty slot, left to right.
                if (itemName == string.Empty) {

                    _ItemNames[i].GetComponent<PSItem>().myCha.text = pickLetter;

                    GetComponent<AudioSource>().clip = sFX[0];
                    GetComponent<AudioSource>().Play();

                    break;
                }

            }

            pickedCount++;

            // Once every slot is filled the answer is checked, and canTap stays false unless the
            // answer is wrong.
            if (pickedCount >= nameWithoutSpace.Length) {
                CheckTheName();
            } else {
                canTap = true;
            }

        }

    }

    void CheckTheName() {

        string finalRes = string.Empty;

        // Slot texts are joined in _ItemNames order, which matches the order of nameWithoutSpace.
        for (int i = 0; i < _ItemNames.Length; i++) {

            finalRes += _ItemNames[i].GetComponent<PSItem>().myCha.text;

        }

        if (finalRes == nameWithoutSpace) {

            GetComponent<AudioSource>().clip = sFX[1];

            CompleteAStage();

        } else {

            GetComponent<AudioSource>().clip = sFX[2];

            // A wrong answer leaves the letters in place so the player can tap slots to send them
            // back.
            canTap = true;

        }

        GetComponent<AudioSource>().Play();
    }

    public void CompleteAStage() {

        // Records the finished stage index under level 5 before the index moves on.
        MyUtils.CompleteAStageOfLevel(5, currentStage);

        //Hide all current stuffs
        MakeAllCurrentStuffsHide();
        _PlayUI.SetActive(false);

        // Stages run in order from the one picked, so finishing index 9 of 10 ends the level.
        currentStage++;

        if (currentStage >= stTotal) {

            AllContainerHide();
            _Complete.SetActive(true);

            MyUtils.CompleteALevel();

        } else {

            PlayAStage();

        }

        // An interstitial ad is shown after each finished stage when one is ready.
        if (Advertising.IsInterstitialAdReady()) { Advertising.ShowInterstitialAd(); }

    }

    private void MakeAllCurrentStuffsHide() {

        // Line objects are hidden but keep their parent; AnAvailablePoolItem reparents them when
        // they are next used.
        foreach (GameObject g1 in _PoolOfLine) {

            g1.SetActive(false);
        }

        foreach (GameObject g1 in _ItemNames) {

            g1.SetActive(false);
        }

        foreach (GameObject g1 in _ItemLetters) {

            g1.SetActive(false);
        }


    }

    void ResizeStuffs() {

        // With a 1080-pixel-high screen and a reference height of 1080, ht is 1, so a 1920-wide
        // screen gives a realWidth of 1920.
        float ht = (Screen.height / cvScaler.referenceResolution.y);

        float realWidth = Screen.width / ht;

        // The photo box spans the full width at a 16:9 shape.
        float realHeight = realWidth * 9 / 16;

        _CTNPhoto.GetComponent<RectTransform>().sizeDelta = new Vector2(realWidth, realHeight);

        // At a realWidth of 1920, eight per row give letter tiles of 1920/10.4 ≈ 184.6 and name
        // tiles of 1920/9.6 = 200.
        sForItem = realWidth / (_MaxLetterInLine * 1.3f);
        sForSongName = realWidth / (_MaxSongNameInLine * 1.2f);

        foreach (GameObject g1 in _PoolOfLine) {

            g1.GetComponent<RectTransform>().sizeDelta = new Vector2(g1.GetComponent<RectTransform>().sizeDelta.x, sForItem * 1.1f);

        }

    }

    // Update is called once per frame
    void Update() {

        // Escape, which Unity also reports for the Android back button, returns to home.
        if (Input.GetKeyDown(KeyCode.Escape)) {

            MyUtils.toHome();

        }

    }

    void AllContainerHide() {
        _Pregame.SetActive(false);
        _PlayUI.SetActive(false);
        _Complete.SetActive(false);
    }

}
