// Stand-in for the tweening plug-in, not the plug-in: the scripts name its namespace and call
// nothing in it.
namespace DG.Tweening
{
	public static class DOTween { }
}
