// Stand-in for DOTween (DG.Tweening): the scripts import the namespace but start no tweens, so only the entry class is here.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
