// The scene LEV6, as the scene file would hold it; its 25 level prefabs are in TrickLevels.cs.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void Trick()
    {
        GameObject canvas = Stage().gameObject;
        TrickControl ctrl = Obj<TrickControl>("Trick", canvas);
        ctrl.gameObject.AddComponent<AudioSource>();
        ctrl.soundFX = Clips("right", "wrong");
        ctrl._PlayUI = Obj("_PlayUI", canvas);
        // The Counter button carries its own Text as stCounter. A click by the shown counter text
        // therefore reaches ClickShowTest.
        Button counter = Btn("Counter", ctrl._PlayUI, ctrl.ClickShowTest);
        ctrl.stCounter = counter.gameObject.AddComponent<Text>();
        ctrl._BTNsHelp = Obj("_BTNsHelp", ctrl._PlayUI);
        Btn("Solution", ctrl._BTNsHelp, ctrl.ClickSolution);
        ctrl._Complete = Obj("_Complete", canvas);
        ctrl.drPickLevel = Obj<Dropdown>("PickLevel", ctrl._Complete);
        // The new index is discarded; only PickTestLevel is called.
        ctrl.drPickLevel.onValueChanged.AddListener(v => ctrl.PickTestLevel());
        ctrl._Loading = Obj("_Loading", canvas);
        ctrl._PlayArea = Obj("_PlayArea", canvas);
        // Each level index is registered as Trick/LV0, Trick/LV1 and so on. n is copied so that
        // each factory builds its own entry.
        for (int i = 0; i < TrickLevels.All.Length; i++)
        {
            int n = i;
            Resources.Add("Trick/LV" + n, () =>
            {
                GameObject lv = TrickLevels.All[n]();
                // The root from Lv is named "LV", so it is renamed here to match its resource, for
                // example LV7.
                lv.name = "LV" + n;
                return lv;
            });
        }
    }
}
