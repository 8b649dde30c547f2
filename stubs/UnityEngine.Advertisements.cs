// Stand-in for Unity's ads service (namespace UnityEngine.Advertisements): LevelSelection only
// names the namespace, and nothing in it is called, so it holds one empty class and shows no ads.
namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}
