// Stand-in for the UIEffect asset: a behaviour that is only switched on and off.
namespace Coffee.UIExtensions
{
    public class UIEffect : UnityEngine.MonoBehaviour { }
}
