// Stand-in for DOTween (DG.Tweening): the scripts import these namespaces and call nothing from them.
namespace DG.Tweening
{
}
