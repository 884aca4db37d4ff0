// The scene LEV5, as the scene file would hold it.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void PS()
    {
        CanvasScaler scaler = Stage();
        GameObject canvas = scaler.gameObject;
        PSControl ps = Obj<PSControl>("PS", canvas);
        ps.gameObject.AddComponent<AudioSource>();
        ps.sFX = Clips("tap", "right", "wrong");
        ps.cvScaler = scaler;
        ps._Pregame = Pregame(canvas, ps.gameObject);
        ps._LoadingSign = Obj("_LoadingSign", canvas, false);
        ps._PlayUI = Obj("_PlayUI", canvas);
        ps._CTNPhoto = Obj("_CTNPhoto", ps._PlayUI);
        ps.thePhoto = Obj<Image>("Photo", ps._CTNPhoto);
        // The tiles before the slots, so that a letter typed finds its tile first.
        ps._CTNCha = Obj("_CTNCha", ps._PlayUI);
        ps._CTNSong = Obj("_CTNSong", ps._PlayUI);
        ps._Complete = Obj("_Complete", canvas);
        ps._EDTGrouping = Obj("_EDTGrouping", canvas);
        ps._PRFLine = Engine.Asset(() => Obj("Line"));
        ps._PRFSongItem = PSItemPrefab("SongItem", true);
        ps._PRFChaItem = PSItemPrefab("ChaItem", false);
    }

    /// A letter: PSItem, a Button to TapMe and its Text.
    static GameObject PSItemPrefab(string name, bool song)
    {
        return Engine.Asset(() =>
        {
            PSItem item = Obj<PSItem>(name);
            item.imSongCharacter = song;
            item.myCha = Label("Text", item.gameObject);
            item.gameObject.AddComponent<Image>();
            item.gameObject.AddComponent<Button>().onClick.AddListener(item.TapMe);
            return item.gameObject;
        });
    }
}
