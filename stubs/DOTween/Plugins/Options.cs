// Stand-in for DOTween, written from the calls the game's scripts make (not the real library).
// PurchaseManager imports this namespace but uses nothing from it; a namespace needs a type to exist.
namespace DG.Tweening.Plugins.Options
{
    internal static class Imported { }
}
