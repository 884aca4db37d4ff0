// The home scene and its promotion prefab, as the scene file would hold them.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void Home()
    {
        GameObject canvas = Stage().gameObject;
        HomeControl home = Obj<HomeControl>("Home", canvas);
        // The promotion prefab comes from Engine.Asset with 25 empty photo slots.
        home._PRFPromo = Engine.Asset(() =>
        {
            MyPromotion promo = Obj<MyPromotion>("Promotion");
            promo._Photos = new Sprite[25];
            return promo.gameObject;
        });
        home._LVIcons = new GameObject[7];
        // Each of the seven icons passes its own copy lv, 0 to 6, to ClickLevel. Its UIEffect
        // starts disabled, so Show lists "effect" only once something enables it.
        for (int i = 0; i < 7; i++)
        {
            int lv = i;
            Button icon = Btn("Level" + i, home.gameObject, () => home.ClickLevel(lv));
            icon.gameObject.AddComponent<Coffee.UIExtensions.UIEffect>().enabled = false;
            home._LVIcons[i] = icon.gameObject;
        }
        Btn("Unlock", home.gameObject, home.TestUnlockAll);

        MyAd ad = Obj<MyAd>("MyAd", canvas);
        ad.theBanner = Btn("Banner", ad.gameObject, ad.pickMe).GetComponent<Image>();

        // The ads object takes its name from MyCommon._AdObjectName.
        Obj<AdsNetwork>(MyCommon._AdObjectName);
    }
}
